using UnityEngine;
namespace UIBinding
{
	public class Vector2Property : Property<Vector2>
	{
		public Vector2Property ()
		{
		}
		public Vector2Property (Vector2 value) : base (value)
		{
		}
	}
}
