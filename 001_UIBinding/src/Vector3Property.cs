using UnityEngine;
namespace UIBinding
{
	public class Vector3Property : Property<Vector3>
	{
		public Vector3Property ()
		{
		}
		public Vector3Property (Vector3 value) : base (value)
		{
		}
	}
}
