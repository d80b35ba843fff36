// Stand-in for Unity's UnityEngine.Rigidbody: keeps its body settings; no simulation runs, so a body moves
// only when told to (MovePosition).
namespace UnityEngine
{
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public Vector3 angularVelocity { get; set; }

		public float mass { get; set; } = 1f;

		public float drag { get; set; }

		public float angularDrag { get; set; } = 0.05f;

		public bool useGravity { get; set; } = true;

		public bool isKinematic { get; set; }

		public bool freezeRotation { get; set; }

		public bool detectCollisions { get; set; } = true;

		public Vector3 centerOfMass { get; set; }

		public RigidbodyInterpolation interpolation { get; set; }

		public RigidbodyConstraints constraints { get; set; }

		public CollisionDetectionMode collisionDetectionMode { get; set; }

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		public void MovePosition(Vector3 position)
		{
			// The transform moves at once, unlike Unity, where the body is moved during the next
			// physics step.
			transform.position = position;
		}
	}
}
