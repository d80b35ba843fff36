using ExitGames.Client.Photon;
using System.Collections.Generic;
using Dravinix;

/// <summary>
/// Each method does nothing unless the battle is online.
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

	public void ApplyDamage(Dictionary<byte, object> parameters)
	{
		if (BattleContext.IsOnlineMode)
		{
			Photon.PhotonClient.RaiseEvent(Photon.EventCode.ApplyDamage, parameters, true, null);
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
