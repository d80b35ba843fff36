/*
 * Sets the "SubInnerPage" entry of the creation data to 1 when none is given, and leaves an
 * existing value unchanged.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class ProfileControllerPage : SubPage
{
	public override void OnCreate(Hashtable data)
	{
		if (!data.ContainsKey("SubInnerPage"))
		{
			data["SubInnerPage"] = 1;
		}
	}
}
