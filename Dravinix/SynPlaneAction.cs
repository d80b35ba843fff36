/*
 * Mirrors a remote player's plane locally, driven by RPCs instead of input. A remote missile
 * launch fires at once or is queued until a lag-compensated Photon time, and Update drains that
 * queue every frame. While the remote press time lasts, Update also repeats cannon fire, re-arming
 * every sparkInterval. Damage dealt here is forwarded to the owning peer while the connection is
 * steady; otherwise it is applied locally and broadcast. Destruction, HP recovery and
 * disconnection arrive as messages that update or destroy this object.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Dravinix;

public class SynPlaneAction : UnitActionBase
{
	/// <summary>
	/// Snapshot of one delayed missile launch, holding every argument needed later plus the Photon
	/// time at which to fire.
	/// </summary>
	protected struct MissileFireState
	{
		public double needFireTime;
		public MissileProperty property;
		public Transform synPlaneTransform;
		public Transform targetTransforem;
		public Quaternion relQua;
		public Vector3 misPos;
		public float angle;
		public Camps camp;
		public int viewID;
		public string gameObjectName;
		public int otherSidePing;
		public float startSpeed;
		public bool damageLocal;
	}
	public string realityPhotonID;
	private RpcMissilePack missilePack;
	public PlaneProperty planeProperty;
	private PlaneSmokeControl planeSmokeControl;
	/// <summary>
	/// Guarded with Monitor in both MissileFire_Remote and DoDelayMissileFire.
	/// </summary>
	private List<SynPlaneAction.MissileFireState> missileFireQueue = new List<SynPlaneAction.MissileFireState>();
	/// <summary>
	/// Seconds of cannon fire remaining from the last CannonFire_Remote; Update counts it down, and
	/// Cancel_CannonFire_Remote zeroes it.
	/// </summary>
	private float cannonPressLeftTime;
	/// <summary>
	/// Chooses the ApplyDamage path; set through SetConnectionSteady and reset to true in
	/// InitUnitAction.
	/// </summary>
	private bool isConnectionSteady = true;
	public override void BeDestroy()
	{
	}
	private new void Update()
	{
		this.DoDelayMissileFire(false);
		if (this.cannonPressLeftTime > 0f)
		{
			this.cannonPressLeftTime -= Time.deltaTime;
			// One shot per reload. ReloadCannon re-arms after sparkInterval, so a leftTime of 1 s
			// with a 0.1 s interval gives about ten shots.
			if (this.cannonProperty.isReloaded)
			{
				this.cannonProperty.isReloaded = false;
				base.Invoke("ReloadCannon", this.cannonProperty.sparkInterval);
				this.CannonFire_Base(this.cannonProperty, this.myTransform, this.myTransform, false);
			}
		}
	}
	[RPC]
	public void BeDestroy_Remote(string lastAttacker)
	{
		this.LastAttackerName = lastAttacker;
		// Pending missiles are flushed with fireAll before destruction so that launches already
		// sent by the remote still appear.
		this.DoDelayMissileFire(true);
		base.BeDestroy();
		ExplosionManager.inst.BigExplosion(this.myTransform.position);
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void OnDestroy()
	{
		Messenger<string>.RemoveListener("RemotePlayerDisconnect", new Callback<string>(this.RemotePlayerDisconnect));
	}
	public override void CannonFire()
	{
	}
	public override void MissileFire()
	{
	}
	protected override void MyAwake()
	{
		// Paired with RemoveListener in OnDestroy.
		Messenger<string>.AddListener("RemotePlayerDisconnect", new Callback<string>(this.RemotePlayerDisconnect));
		this.cannonPressLeftTime = 0f;
		this.missileFireQueue.Clear();
	}
	protected override string GetAlias()
	{
		return this.unitAlias;
	}
	public override void InitUnitAction(Camps camp, UnitType unitType, SpecificType specificType)
	{
		base.InitUnitAction(camp, unitType, specificType);
		this.planeProperty = new PlaneProperty();
		this.unitProperty = this.planeProperty;
		this.AssemblyTrail("TL");
		this.AssemblyTrail("TR");
		this.isConnectionSteady = true;
	}
	public override float GetSpeed()
	{
		return this.planeProperty.nowSpeed;
	}
	private void AssemblyTrail(string trailName)
	{
		// The trail prefab loses its TrailControl and is attached at zero offset under the
		// Fighter/<trailName> child.
		GameObject gameObject = UnityEngine.Object.Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/OhterPrefabs/Trail")) as GameObject;
		Transform transform = this.myTransform.Find("Fighter/" + trailName);
		TrailControl component = gameObject.GetComponent<TrailControl>();
		if (component != null)
		{
			UnityEngine.Object.Destroy(component);
		}
		gameObject.transform.parent = transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localRotation = Quaternion.identity;
	}
	[RPC]
	public void MissileFire_Remote(string param, int otherSidePing, Quaternion relQua, Vector3 relPos, float angle, double photonTime, float startSpeed, bool damageLocal)
	{
		this.missilePack = new RpcMissilePack(param);
		GameObject gameObject = GameObject.Find(this.missilePack.targetStr);
		Transform transform = (!(gameObject != null)) ? null : gameObject.transform;
		int nowRegionPing = MyPingManager.getNowRegionPing();
		// Delay = PlayLagMul × (sender ping + own ping) plus a serialize-gap term. For example, a
		// multiplier of 0.001 with pings of 80 and 60 gives 0.14 before the gap.
		float num = DataMgrSingleton<PhotonParamMgr>.Inst.PlayLagMul * (float)(otherSidePing + nowRegionPing);
		num += MiscExtensions.getSerializeviewGapByPing(DataMgrSingleton<PhotonParamMgr>.Inst, otherSidePing);
		Vector3 misPos = Vector3.zero;
		// With no target found by name, the missile fires immediately with a null target.
		if (transform == null)
		{
			misPos = this.myTransform.position;
			this.MissileFire_Base_Remote(this.missilePack.missileProperty, this.myTransform, transform, relQua, misPos, angle, this.missilePack.camp, this.missilePack.viewID, this.missilePack.gameObjectName, false, startSpeed, damageLocal);
		}
		else if (PhotonNetwork.time < photonTime + (double)num)
		{
			misPos = this.myTransform.position;
			SynPlaneAction.MissileFireState item;
			item.needFireTime = photonTime + (double)num;
			item.property = this.missilePack.missileProperty;
			item.synPlaneTransform = this.myTransform;
			item.targetTransforem = transform;
			item.relQua = relQua;
			item.misPos = misPos;
			item.angle = angle;
			item.camp = this.missilePack.camp;
			item.viewID = this.missilePack.viewID;
			item.gameObjectName = this.missilePack.gameObjectName;
			item.otherSidePing = otherSidePing;
			item.startSpeed = startSpeed;
			item.damageLocal = damageLocal;
			Monitor.Enter(this.missileFireQueue);
			try
			{
				this.missileFireQueue.Add(item);
			}
			finally
			{
				Monitor.Exit(this.missileFireQueue);
			}
		}
		else
		{
			misPos = this.myTransform.position;
			this.MissileFire_Base_Remote(this.missilePack.missileProperty, this.myTransform, transform, relQua, misPos, angle, this.missilePack.camp, this.missilePack.viewID, this.missilePack.gameObjectName, false, startSpeed, damageLocal);
		}
	}
	public void DoDelayMissileFire(bool fireAll = false)
	{
		Monitor.Enter(this.missileFireQueue);
		try
		{
			for (int i = 0; i < this.missileFireQueue.Count; i++)
			{
				SynPlaneAction.MissileFireState missileFireState = this.missileFireQueue[i];
				// fireAll ignores the time check. After RemoveAt, i-- keeps the loop on the
				// element that shifted into this slot.
				if (missileFireState.needFireTime <= PhotonNetwork.time || fireAll)
				{
					this.MissileFire_Base_Remote(missileFireState.property, missileFireState.synPlaneTransform, missileFireState.targetTransforem, missileFireState.relQua, missileFireState.misPos, missileFireState.angle, missileFireState.camp, missileFireState.viewID, missileFireState.gameObjectName, false, missileFireState.startSpeed, missileFireState.damageLocal);
					this.missileFireQueue.RemoveAt(i);
					i--;
				}
			}
		}
		finally
		{
			Monitor.Exit(this.missileFireQueue);
		}
	}
	public override void ApplyDamage(string attackerName, float damage, DamageSource damageSource, bool notifyRemote = true)
	{
		// When notifyRemote is false, this override does nothing.
		if (notifyRemote)
		{
			if (this.isConnectionSteady)
			{
				RpcDamagePack rpcDamagePack = new RpcDamagePack();
				rpcDamagePack.damageName = attackerName;
				rpcDamagePack.damage = damage;
				rpcDamagePack.ds = (int)damageSource;
				// While steady, the owning peer (realityPhotonID) applies the damage itself.
				this.SendMessageToPeers(this.realityPhotonID.ToString(), "ApplyDamage_Request", new object[]
				{
					rpcDamagePack.ToString()
				});
			}
			else
			{
				this.ApplyDamageForMirrorPlayerWhileUnconnect(attackerName, damage, damageSource, notifyRemote);
			}
		}
	}
	private void ApplyDamageForMirrorPlayerWhileUnconnect(string attackerName, float damage, DamageSource damageSource, bool notifyRemote)
	{
		// An already dead plane ignores further damage, so destruction does not repeat.
		if (this.unitProperty.HP <= 0f)
		{
			return;
		}
		base.ApplyDamage(attackerName, damage, damageSource, true);
		RpcDamagePack rpcDamagePack = new RpcDamagePack();
		rpcDamagePack.damageName = attackerName;
		rpcDamagePack.damage = damage;
		rpcDamagePack.ds = (int)damageSource;
		if (notifyRemote)
		{
			// Outside PvP mode, this returns before the broadcast and before the destruction check
			// below.
			if (MonoSingleton<BeforeGameInfo>.Exist() && !MonoSingleton<BeforeGameInfo>.inst.PvpMode)
			{
				return;
			}
			this.SendMessageToAllPeersReliably("ApplyDamage_Remote", new object[]
			{
				rpcDamagePack.ToString()
			});
		}
		if (this.unitProperty.HP <= 0f)
		{
			this.BeDestroy_Remote(this.LastAttackerName);
		}
	}
	[RPC]
	public void ApplyDamage_Remote(string param)
	{
		RpcDamagePack rpcDamagePack = new RpcDamagePack(param);
		base.ApplyDamage(rpcDamagePack.damageName, rpcDamagePack.damage, rpcDamagePack.GetDamageSource(), true);
		// Smoke is spawned once when HP drops below 30, and only if synPlayerSmoke is enabled.
		if (DataMgrSingleton<EtcParam>.Inst.synPlayerSmoke && this.unitProperty.HP < 30f && this.planeSmokeControl == null)
		{
			this.planeSmokeControl = ExplosionManager.inst.PlaneSmoke(this.myTransform);
		}
	}
	[RPC]
	public void CannonFire_Remote(string param, float leftTime, string planeName)
	{
		// The cannon settings are replaced on each call and marked reloaded, so the next Update
		// fires immediately.
		this.cannonProperty = new CannonProperty(param);
		this.cannonProperty.isReloaded = true;
		this.cannonPressLeftTime = leftTime;
	}
	[RPC]
	public void Cancel_CannonFire_Remote()
	{
		this.cannonPressLeftTime = 0f;
	}
	private void ReloadCannon()
	{
		this.cannonProperty.isReloaded = true;
	}
	[RPC]
	public void FlameTracerFire_Remote(string param)
	{
		this.FlameTracerFire_Base();
	}
	[RPC]
	public void RecorverHP_Remote(string param)
	{
		// float.Parse throws on text that is not a number.
		float hP = float.Parse(param);
		this.planeProperty.HP = hP;
		this.RefreshBlood();
	}
	public void HitByCannonEffect()
	{
		this.SendMessageToPeers(this.realityPhotonID.ToString(), "HitByCannonEffect_Remote", new object[]
		{
			string.Empty
		});
	}
	private void RemotePlayerDisconnect(string id)
	{
		// Reacts only when the disconnected id matches this unit's inherited id.
		if (id == this.id)
		{
			this.BeDestroyByDisconnection();
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
	public void SetConnectionSteady(bool isConnectionSteady)
	{
		this.isConnectionSteady = isConnectionSteady;
	}
}
