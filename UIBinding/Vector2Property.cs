/*
 * A Property<Vector2> with only the implicit parameterless constructor.
 */
using UnityEngine;
namespace UIBinding
{
	public class Vector2Property : Property<Vector2>
	{
	}
}
