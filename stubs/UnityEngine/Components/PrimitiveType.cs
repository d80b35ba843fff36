// Stand-in for Unity's UnityEngine.PrimitiveType: the shapes GameObject.CreatePrimitive makes.
namespace UnityEngine
{
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
}
