/*
 * When the object awakes, it passes the Inspector-set currentLevel string to
 * Utils.SetCurrentLevel.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	public string currentLevel;
	void Awake()
	{
		Utils.SetCurrentLevel(currentLevel);
	}
}
