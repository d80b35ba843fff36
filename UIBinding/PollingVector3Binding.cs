/*
 * Abstract PollingBinding over Vector3 values, adding no members.
 */
using UnityEngine;
namespace UIBinding
{
	public abstract class PollingVector3Binding : PollingBinding<Vector3>
	{
	}
}
