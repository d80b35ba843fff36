using ExitGames.Client.Photon;
using System.Collections.Generic;
using Dravinix;

/// <summary>
/// The battle events sent to the server. Each method does nothing unless the battle is online,
/// but ApplyDamage, whose hit an offline battle applies here.
/// </summary>
public class CloudContainer
{
	public void DecoyFire(Dictionary<byte, object> parameters)
	{
		if (BattleContext.IsOnlineMode)
		{
			// Fire events write the server timestamp into key 219 of the caller's dictionary. The
			// smoke, flag and exit events don't.
			parameters[219] = PhotonNetwork.ServerTimestamp;
			Photon.PhotonClient.RaiseEvent(60, parameters, true, null);
		}
	}

	public void MissileFire(Dictionary<byte, object> parameters)
	{
		if (BattleContext.IsOnlineMode)
		{
			parameters[219] = PhotonNetwork.ServerTimestamp;
			Photon.PhotonClient.RaiseEvent(49, parameters, true, null);
		}
	}

	public void CannonFire(Dictionary<byte, object> parameters)
	{
		if (BattleContext.IsOnlineMode)
		{
			parameters[219] = PhotonNetwork.ServerTimestamp;
			Photon.PhotonClient.RaiseEvent(48, parameters, true, null);
		}
	}

	/// <summary>
	/// Online the hit goes to the server; offline its target takes the damage that the hit
	/// computed here, from its attacker, and is destroyed when it has no HP left.
	/// </summary>
	public void ApplyDamage(Dictionary<byte, object> parameters)
	{
		if (BattleContext.IsOnlineMode)
		{
			Photon.PhotonClient.RaiseEvent(Photon.EventCode.ApplyDamage, parameters, true, null);
			return;
		}
		UnitManager target = BattleContext.GetUnit(System.Convert.ToInt32(parameters[CloudMsgKey.HashCode]));
		if (target == null || !target.IsAlive)
			return;
		object attacker, source;
		float damageReduce;
		target.Action.ApplyDamage(parameters.TryGetValue(CloudMsgKey.AttackerHashCode, out attacker) ? System.Convert.ToInt32(attacker) : 0,
			System.Convert.ToSingle(parameters[CloudMsgKey.Damage]),
			parameters.TryGetValue(CloudMsgKey.DamageSource, out source) ? (Dravinix.DamageSource)System.Convert.ToByte(source) : Dravinix.DamageSource.Unknown, out damageReduce);
		if (!target.IsAlive)
		{
			target.Action.LifeCount--;
			target.DestroyUnit(null);
		}
	}

	public void ReleaseColorSmoke(Dictionary<byte, object> parameters)
	{
		if (BattleContext.IsOnlineMode)
		{
			Photon.PhotonClient.RaiseEvent(62, parameters, true, null);
		}
	}

	public void ReturnFlag(Dictionary<byte, object> parameters)
	{
		if (BattleContext.IsOnlineMode)
		{
			Photon.PhotonClient.RaiseEvent(57, parameters, true, null);
		}
	}

	public void CaptureFlag(Dictionary<byte, object> parameters)
	{
		if (BattleContext.IsOnlineMode)
		{
			Photon.PhotonClient.RaiseEvent(51, parameters, true, null);
		}
	}

	public void CompletedCaptureFlag(Dictionary<byte, object> parameters)
	{
		if (BattleContext.IsOnlineMode)
		{
			Photon.PhotonClient.RaiseEvent(56, parameters, true, null);
		}
	}

	public void EarlyExit(Dictionary<byte, object> parameters)
	{
		if (BattleContext.IsOnlineMode)
		{
			Photon.PhotonClient.RaiseEvent(67, parameters, true, null);
			// Clears the stored last room only after the exit event is sent.
			Photon.PhotonPlugin.ClearLastPhotonRoom();
		}
	}

	public void SpeedUp(bool isSpeedUp)
	{
	}

	public void Aerobatics(byte aerobaticId)
	{
	}

	public void SetMissileTargetNull(Dictionary<byte, object> parameters)
	{
		if (BattleContext.IsOnlineMode)
		{
			Photon.PhotonClient.RaiseEvent(68, parameters, true, null);
		}
	}
}
