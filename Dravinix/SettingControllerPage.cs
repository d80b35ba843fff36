/*
 * Page that sets its inner page to 1 when the creation data names none.
 */
using System.Collections;
using UnityEngine;

public class SettingControllerPage : SubPage
{
    public SettingControllerPage()
    {
    }

    public override void OnCreate(Hashtable data)
    {
        if(!data.ContainsKey("SubInnerPage"))
        {
            data["SubInnerPage"] = 1;
        }
    }
}
