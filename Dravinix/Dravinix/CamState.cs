/*
 * Abstract camera state holding its machine, with Enter, Execute and Exit hooks.
 */
using UnityEngine;

namespace Dravinix
{
	// for camera state machine
	public abstract class CamState
	{
		public CamStateMachine machine;
		public abstract void Enter ();
		public abstract void Execute ();
		public abstract void Exit ();
	}
}
