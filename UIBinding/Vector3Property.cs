/*
 * A Property<Vector3> with only the implicit parameterless constructor.
 */
using UnityEngine;
namespace UIBinding
{
	public class Vector3Property : Property<Vector3>
	{
	}
}
