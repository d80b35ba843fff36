using UnityEngine;

/// <summary>
/// Base of the style bindings: path names a style entry such as "@Color/Red", which SetLayout
/// applies to the object.
/// </summary>
public abstract class StyleBinding : MonoBehaviour
{
	public string path = "";

	public string Path
	{
		get { return path; }
	}

	public virtual void OnInit()
	{
	}

	public abstract void SetLayout();

	/// <summary>
	/// The project has no panel style manager to register with, so nothing is kept here.
	/// </summary>
	protected void AddToPanelStyleManager()
	{
	}
}
