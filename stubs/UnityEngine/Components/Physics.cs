// Stand-in for Unity's UnityEngine.Physics: no bodies move and every query finds nothing; only trigger contacts are
// found, each frame, between the enabled colliders of active objects (a box or a sphere taken as the ball inside it).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

		// OnTriggerEnter, OnTriggerStay and OnTriggerExit to the objects of each pair, one of them a trigger, whose shapes meet.
		internal static void Simulate()
		{
			Collider[] all = Array.FindAll(Object.FindObjectsOfType<Collider>(), c => c.enabled);
			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
						&& (a.transform.position - b.transform.position).magnitude < Radius(a) + Radius(b))
						touching.Add((a, b));
				}
			foreach ((Collider a, Collider b) in touching)
				Contact(a, b, s_Touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider a, Collider b) in s_Touching)
				if (!touching.Contains((a, b)) && a && b && a.enabled && b.enabled) Contact(a, b, "OnTriggerExit");
			s_Touching = touching;
		}

		static void Contact(Collider a, Collider b, string message)
		{
			if (a && b) Messages.SendToObject(a.gameObject, message, b);
			if (a && b) Messages.SendToObject(b.gameObject, message, a);
		}

		static float Radius(Collider c)
		{
			Vector3 s = c.transform.lossyScale;
			float scale = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			if (c is SphereCollider sphere) return sphere.radius * scale;
			if (c is BoxCollider box) return Mathf.Min(Mathf.Abs(box.size.x * s.x), Mathf.Min(Mathf.Abs(box.size.y * s.y), Mathf.Abs(box.size.z * s.z))) / 2;
			return 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return false;
		}

		public static bool Raycast(Ray ray, float maxDistance, int layerMask)
		{
			return false;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return new RaycastHit[0];
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			return false;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return new Collider[0];
		}
	}
}
