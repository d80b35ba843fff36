/*
 * Registers binary Photon serializers for seven combat data types so they can travel in network
 * messages as compact byte arrays. Each type gets a one-character type code plus a serialize and
 * deserialize pair. Each serializer writes fields in a fixed order into a static buffer owned by
 * its type, under a lock on that buffer, and returns the buffer. Each deserializer reads the same
 * fields in the same order into a newly created object. The plane layout reuses the unit layout as
 * its prefix, and enum values travel as single bytes.
 */
using ExitGames.Client.Photon;
using UnityEngine;
namespace Photon
{
	using Dravinix;
	public static class CustomTypes
	{
		/// <summary>
		/// A buffer's length is the payload size sent for its type, because the serializer returns
		/// the whole array. The 28 unit bytes cover the seven fields SerializeUnitProperty writes
		/// if each takes 4 bytes.
		/// </summary>
		private static readonly byte[] MemUnitProperty = new byte[28];
		/// <summary>
		/// The plane payload is the 28-byte unit prefix plus 48 more bytes, which covers the twelve
		/// plane fields at 4 bytes apiece.
		/// </summary>
		private static readonly byte[] MemPlaneProperty = new byte[MemUnitProperty.Length + 48];
		private static readonly byte[] MemCannonPropery = new byte[40];
		private static readonly byte[] MemMissileProperty = new byte[61];
		private static readonly byte[] MemDecoyProperty = new byte[20];
		/// <summary>
		/// Flag sizes follow their layouts. A full flag is 1 camp byte, 1 status byte, a 4-byte
		/// hash and three 4-byte position floats, 1+1+4+12 = 18. A base flag is the camp byte plus
		/// the position, 1+12 = 13.
		/// </summary>
		private static readonly byte[] MemBattleFlag = new byte[18];
		private static readonly byte[] MemBattleFlagBase = new byte[13];

		/// <summary>
		/// Must run before any of these types is sent or received. The codes and byte layouts have
		/// to match on every client, and no code may repeat another registered custom type's code.
		/// </summary>
		public static void Register()
		{
			PhotonPeer.RegisterType(typeof(UnitProperty), (byte)'B', SerializeUnitProperty, DeserializeUnitProperty);
			PhotonPeer.RegisterType(typeof(PlaneProperty), (byte)'F', SerializePlaneProperty, DeserializePlaneProperty);
			PhotonPeer.RegisterType(typeof(MissileProperty), (byte)'M', SerializeMissileProperty, DeserializeMissileProperty);
			PhotonPeer.RegisterType(typeof(CannonProperty), (byte)'K', SerializeCannonProperty, DeserializeCannonProperty);
			PhotonPeer.RegisterType(typeof(DecoyProperty), (byte)'I', SerializeDecoyProperty, DeserializeDecoyProperty);
			PhotonPeer.RegisterType(typeof(BattleFlag), (byte)'H', SerializeBattleFlag, DeserializeBattleFlag);
			PhotonPeer.RegisterType(typeof(BattleFlagBase), (byte)'J', SerializeBattleFlagBase, DeserializeBattleFlagBase);
		}

		private static byte[] SerializeUnitProperty(object customobject)
		{
			var up = (UnitProperty)customobject;

			// The returned array is the shared buffer itself, so its contents hold only until the
			// next serialization of the same type; the lock just keeps two writers from
			// interleaving.
			lock (MemUnitProperty)
			{
				int index = 0;
				SerializeUnitProperty(up, MemUnitProperty, ref index);
				return MemUnitProperty;
			}
		}

		private static object DeserializeUnitProperty(byte[] bytes)
		{
			// Deserialization always allocates a fresh object, so the shared buffers are never
			// touched on the receive side.
			var up = new UnitProperty();
			int index = 0;
			DeserializeUnitProperty(up, bytes, ref index);
			return up;
		}

		/// <summary>
		/// Writes the seven unit fields starting at the caller's index and advances it, so plane
		/// serialization can continue right after them. Changing this order or adding a field
		/// changes the plane layout too.
		/// </summary>
		private static void SerializeUnitProperty(UnitProperty data, byte[] bytes, ref int index)
		{
			Protocol.Serialize(data.Id, bytes, ref index);
			Protocol.Serialize(data.HP, bytes, ref index);
			Protocol.Serialize(data.AntiInterference, bytes, ref index);
			Protocol.Serialize(data.InterferMissileAngle, bytes, ref index);
			Protocol.Serialize(data.InterferLockSpeed, bytes, ref index);
			Protocol.Serialize(data.InterferLockDistance, bytes, ref index);
			Protocol.Serialize(data.ArmorRecoverPerSec, bytes, ref index);
		}

		/// <summary>
		/// Must read the fields in exactly the order SerializeUnitProperty writes them; the out
		/// arguments fill the object's fields directly.
		/// </summary>
		private static void DeserializeUnitProperty(UnitProperty data, byte[] bytes, ref int index)
		{
			Protocol.Deserialize(out data.Id, bytes, ref index);
			Protocol.Deserialize(out data.HP, bytes, ref index);
			Protocol.Deserialize(out data.AntiInterference, bytes, ref index);
			Protocol.Deserialize(out data.InterferMissileAngle, bytes, ref index);
			Protocol.Deserialize(out data.InterferLockSpeed, bytes, ref index);
			Protocol.Deserialize(out data.InterferLockDistance, bytes, ref index);
			Protocol.Deserialize(out data.ArmorRecoverPerSec, bytes, ref index);
		}

		private static byte[] SerializePlaneProperty(object customobject)
		{
			var pp = (PlaneProperty)customobject;

			lock (MemPlaneProperty)
			{
				int index = 0;
				// The plane goes through the unit writer first, so bytes 0 to 27 follow the unit
				// layout and the plane fields begin at index 28.
				SerializeUnitProperty(pp, MemPlaneProperty, ref index);
				Protocol.Serialize(pp.MaxSpeed, MemPlaneProperty, ref index);
				Protocol.Serialize(pp.NormalSpeed, MemPlaneProperty, ref index);
				Protocol.Serialize(pp.MinSpeed, MemPlaneProperty, ref index);
				Protocol.Serialize(pp.RotateSpeed, MemPlaneProperty, ref index);
				Protocol.Serialize(pp.MaxEnergy, MemPlaneProperty, ref index);
				Protocol.Serialize(pp.EnergyAddPerSec, MemPlaneProperty, ref index);
				Protocol.Serialize(pp.MotionConsumeReduce, MemPlaneProperty, ref index);
				Protocol.Serialize(pp.DamageReduce, MemPlaneProperty, ref index);
				Protocol.Serialize(pp.DFMFollowTime, MemPlaneProperty, ref index);
				Protocol.Serialize(pp.DFMFollowAngle, MemPlaneProperty, ref index);
				Protocol.Serialize(pp.DFMMissileAngleAdd, MemPlaneProperty, ref index);
				Protocol.Serialize(pp.CoatId, MemPlaneProperty, ref index);

				return MemPlaneProperty;
			}
		}

		private static object DeserializePlaneProperty(byte[] bytes)
		{
			var pp = new PlaneProperty();
			int index = 0;
			// Reading the unit prefix first leaves index at the start of the plane fields,
			// mirroring the serializer.
			DeserializeUnitProperty(pp, bytes, ref index);
			Protocol.Deserialize(out pp.MaxSpeed, bytes, ref index);
			Protocol.Deserialize(out pp.NormalSpeed, bytes, ref index);
			Protocol.Deserialize(out pp.MinSpeed, bytes, ref index);
			Protocol.Deserialize(out pp.RotateSpeed, bytes, ref index);
			Protocol.Deserialize(out pp.MaxEnergy, bytes, ref index);
			Protocol.Deserialize(out pp.EnergyAddPerSec, bytes, ref index);
			Protocol.Deserialize(out pp.MotionConsumeReduce, bytes, ref index);
			Protocol.Deserialize(out pp.DamageReduce, bytes, ref index);
			Protocol.Deserialize(out pp.DFMFollowTime, bytes, ref index);
			Protocol.Deserialize(out pp.DFMFollowAngle, bytes, ref index);
			Protocol.Deserialize(out pp.DFMMissileAngleAdd, bytes, ref index);
			Protocol.Deserialize(out pp.CoatId, bytes, ref index);
			return pp;
		}

		private static byte[] SerializeCannonProperty(object customobject)
		{
			var cp = (CannonProperty)customobject;

			lock (MemCannonPropery)
			{
				int index = 0;
				// The write order here is the wire layout: DeserializeCannonProperty reads the
				// same ten fields in the same order, so any change must be made in both.
				Protocol.Serialize(cp.Id, MemCannonPropery, ref index);
				Protocol.Serialize(cp.Damage, MemCannonPropery, ref index);
				Protocol.Serialize(cp.Distance, MemCannonPropery, ref index);
				Protocol.Serialize(cp.ColliderSize, MemCannonPropery, ref index);
				Protocol.Serialize(cp.Speed, MemCannonPropery, ref index);
				Protocol.Serialize(cp.CannonPierceDamage, MemCannonPropery, ref index);
				Protocol.Serialize(cp.Count, MemCannonPropery, ref index);
				Protocol.Serialize(cp.HotTime, MemCannonPropery, ref index);
				Protocol.Serialize(cp.ColdTime, MemCannonPropery, ref index);
				Protocol.Serialize(cp.SparkInterval, MemCannonPropery, ref index);
				return MemCannonPropery;
			}
		}

		private static object DeserializeCannonProperty(byte[] bytes)
		{
			var cp = new CannonProperty();
			int index = 0;
			Protocol.Deserialize(out cp.Id, bytes, ref index);
			Protocol.Deserialize(out cp.Damage, bytes, ref index);
			Protocol.Deserialize(out cp.Distance, bytes, ref index);
			Protocol.Deserialize(out cp.ColliderSize, bytes, ref index);
			Protocol.Deserialize(out cp.Speed, bytes, ref index);
			Protocol.Deserialize(out cp.CannonPierceDamage, bytes, ref index);
			Protocol.Deserialize(out cp.Count, bytes, ref index);
			Protocol.Deserialize(out cp.HotTime, bytes, ref index);
			Protocol.Deserialize(out cp.ColdTime, bytes, ref index);
			Protocol.Deserialize(out cp.SparkInterval, bytes, ref index);
			return cp;
		}

		private static byte[] SerializeDecoyProperty(object customobject)
		{
			var dp = (DecoyProperty)customobject;

			lock (MemDecoyProperty)
			{
				int index = 0;
				// Decoy fields follow the same rule: five values written from index 0 and read
				// back in this order by DeserializeDecoyProperty.
				Protocol.Serialize(dp.Id, MemDecoyProperty, ref index);
				Protocol.Serialize(dp.Count, MemDecoyProperty, ref index);
				Protocol.Serialize(dp.ColdTime, MemDecoyProperty, ref index);
				Protocol.Serialize(dp.Sustain, MemDecoyProperty, ref index);
				Protocol.Serialize(dp.Effect, MemDecoyProperty, ref index);
				return MemDecoyProperty;
			}
		}

		private static object DeserializeDecoyProperty(byte[] bytes)
		{
			var dp = new DecoyProperty();
			int index = 0;
			Protocol.Deserialize(out dp.Id, bytes, ref index);
			Protocol.Deserialize(out dp.Count, bytes, ref index);
			Protocol.Deserialize(out dp.ColdTime, bytes, ref index);
			Protocol.Deserialize(out dp.Sustain, bytes, ref index);
			Protocol.Deserialize(out dp.Effect, bytes, ref index);
			return dp;
		}

		private static byte[] SerializeMissileProperty(object customobject)
		{
			var mp = (MissileProperty)customobject;

			lock (MemMissileProperty)
			{
				int index = 0;
				// Missile fields run from Id to ReloadTime and end with the target type, matching
				// the reader position by position.
				Protocol.Serialize(mp.Id, MemMissileProperty, ref index);
				Protocol.Serialize(mp.Damage, MemMissileProperty, ref index);
				Protocol.Serialize(mp.ColliderSize, MemMissileProperty, ref index);
				Protocol.Serialize(mp.Speed, MemMissileProperty, ref index);
				Protocol.Serialize(mp.SpeedUp, MemMissileProperty, ref index);
				Protocol.Serialize(mp.LockTime, MemMissileProperty, ref index);
				Protocol.Serialize(mp.LockDistance, MemMissileProperty, ref index);
				Protocol.Serialize(mp.LiveTime, MemMissileProperty, ref index);
				Protocol.Serialize(mp.MaxRotateAngle, MemMissileProperty, ref index);
				Protocol.Serialize(mp.TraceAbility, MemMissileProperty, ref index);
				Protocol.Serialize(mp.X2DamageProbability, MemMissileProperty, ref index);
				Protocol.Serialize(mp.Count, MemMissileProperty, ref index);
				Protocol.Serialize(mp.MissileBurnDamage, MemMissileProperty, ref index);
				Protocol.Serialize(mp.ReloadTime, MemMissileProperty, ref index);
				// The target type enum is narrowed to one byte, so only values 0 to 255 survive
				// the trip.
				Protocol.Serialize((byte)mp.TargetType, MemMissileProperty, ref index);
				return MemMissileProperty;
			}
		}

		private static object DeserializeMissileProperty(byte[] bytes)
		{
			var mp = new MissileProperty();
			int index = 0;
			Protocol.Deserialize(out mp.Id, bytes, ref index);
			Protocol.Deserialize(out mp.Damage, bytes, ref index);
			Protocol.Deserialize(out mp.ColliderSize, bytes, ref index);
			Protocol.Deserialize(out mp.Speed, bytes, ref index);
			Protocol.Deserialize(out mp.SpeedUp, bytes, ref index);
			Protocol.Deserialize(out mp.LockTime, bytes, ref index);
			Protocol.Deserialize(out mp.LockDistance, bytes, ref index);
			Protocol.Deserialize(out mp.LiveTime, bytes, ref index);
			Protocol.Deserialize(out mp.MaxRotateAngle, bytes, ref index);
			Protocol.Deserialize(out mp.TraceAbility, bytes, ref index);
			Protocol.Deserialize(out mp.X2DamageProbability, bytes, ref index);
			Protocol.Deserialize(out mp.Count, bytes, ref index);
			Protocol.Deserialize(out mp.MissileBurnDamage, bytes, ref index);
			Protocol.Deserialize(out mp.ReloadTime, bytes, ref index);
			// The enum field cannot be an out argument for the byte overload, so the value is read
			// into a byte local first and then cast back.
			byte targetType;
			Protocol.Deserialize(out targetType, bytes, ref index);
			mp.TargetType = (TargetType)targetType;
			return mp;
		}

		private static byte[] SerializeBattleFlag(object customobject)
		{
			var battleFlag = (BattleFlag)customobject;
			// The enums are narrowed to bytes and the fields are copied to locals before the lock,
			// so only the buffer writes run inside it.
			var camp = (byte)battleFlag.camp;
			var flagStatus = (byte)battleFlag.flagStatus;
			var hasCode = battleFlag.hashCode;
			var position = battleFlag.position;

			lock (MemBattleFlag)
			{
				int index = 0;
				Protocol.Serialize(camp, MemBattleFlag, ref index);
				Protocol.Serialize(flagStatus, MemBattleFlag, ref index);
				// The hash is the third field, between the status byte and the position, the same
				// slot the deserializer reads it from.
				Protocol.Serialize(hasCode, MemBattleFlag, ref index);
				Protocol.Serialize(position.x, MemBattleFlag, ref index);
				Protocol.Serialize(position.y, MemBattleFlag, ref index);
				Protocol.Serialize(position.z, MemBattleFlag, ref index);

				return MemBattleFlag;
			}
		}

		private static object DeserializeBattleFlag(byte[] bytes)
		{
			int index = 0;
			byte camp;
			byte flagStatus;
			// The hash starts at 0 and is overwritten by the read. Vector3 is a struct local, so
			// its x, y and z fields can be filled in place with out.
			var hashCode = 0;
			var position = new Vector3();

			Protocol.Deserialize(out camp, bytes, ref index);
			Protocol.Deserialize(out flagStatus, bytes, ref index);
			Protocol.Deserialize(out hashCode, bytes, ref index);
			Protocol.Deserialize(out position.x, bytes, ref index);
			Protocol.Deserialize(out position.y, bytes, ref index);
			Protocol.Deserialize(out position.z, bytes, ref index);

			var battleFlag = new BattleFlag();
			battleFlag.hashCode = hashCode;
			// Status and camp bytes are cast back to their enums without range checks, so any byte
			// yields an enum value even where no member matches.
			battleFlag.flagStatus = (BattleFlagStatus)flagStatus;
			battleFlag.camp = (Camp)camp;
			battleFlag.position = position;
			return battleFlag;
		}

		private static byte[] SerializeBattleFlagBase(object customobject)
		{
			var baseFlag = (BattleFlagBase)customobject;
			// This is the same layout as a full battle flag without the status and hash: one camp
			// byte, then x, y and z.
			var camp = (byte)baseFlag.camp;
			var position = baseFlag.position;

			lock (MemBattleFlagBase)
			{
				int index = 0;
				Protocol.Serialize(camp, MemBattleFlagBase, ref index);
				Protocol.Serialize(position.x, MemBattleFlagBase, ref index);
				Protocol.Serialize(position.y, MemBattleFlagBase, ref index);
				Protocol.Serialize(position.z, MemBattleFlagBase, ref index);

				return MemBattleFlagBase;
			}
		}

		private static object DeserializeBattleFlagBase(byte[] bytes)
		{
			int index = 0;
			byte camp;
			var position = new Vector3();

			Protocol.Deserialize(out camp, bytes, ref index);
			Protocol.Deserialize(out position.x, bytes, ref index);
			Protocol.Deserialize(out position.y, bytes, ref index);
			Protocol.Deserialize(out position.z, bytes, ref index);

			var battleFlagBase = new BattleFlagBase();
			// As with the full flag, the camp byte is cast back without a range check.
			battleFlagBase.camp = (Camp)camp;
			battleFlagBase.position = position;
			return battleFlagBase;
		}
	}
}
