using System.Collections;
using UnityEngine;

/// <summary>
/// Page with no behavior of its own beyond SubInnerPage.
/// </summary>
public class NotInTeamChatPage : SubInnerPage
{
    public override void OnCreate(Hashtable data)
    {
        
    }
}
