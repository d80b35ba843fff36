/*
 * Records whether a renderer on this object is seen by any camera and raises OnVisibleChangeEvent
 * on each change. Callbacks are ignored once the application starts quitting.
 */
using UnityEngine;

public class VisibleControl : MonoBehaviour {

	public event System.Action<bool> OnVisibleChangeEvent;
	public bool Visible { get; set; }

	private bool quit = false;

	void OnBecameVisible() {
		if( !quit ) {
			Visible = true;
			if( OnVisibleChangeEvent != null ) {
				OnVisibleChangeEvent(Visible);
			}
		}
	}

	void OnBecameInvisible() {
		if( !quit ) {
			Visible = false;
			if( OnVisibleChangeEvent != null ) {
				OnVisibleChangeEvent(Visible);
			}
		}
	}

	void OnApplicationQuit() {
		quit = true;
	}
}
