/*
 * Shows or hides a signature object in response to the MainUICloseUpUpdate message. When shown, it
 * fills in the current plane's localised name and the owner's alias. The listener is added in
 * Awake and removed in OnDestroy.
 */
using EZData;
using UnityEngine;


public class PictureSignature : MonoBehaviourContext
{
    /// <summary>
    /// This field hides the component's inherited gameObject, so SetSignature toggles the object
    /// assigned here.
    /// </summary>
    public GameObject gameObject;
    private readonly Property<string> _privatePlaneNameProperty = new Property<string>();
    public Property<string> PlaneNameProperty
    {
        get { return _privatePlaneNameProperty; }
    }
    public string PlaneName
    {
        get { return PlaneNameProperty.GetValue(); }
        set { PlaneNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateOwnerProperty = new Property<string>();
    public Property<string> OwnerProperty
    {
        get { return _privateOwnerProperty; }
    }
    public string Owner
    {
        get { return OwnerProperty.GetValue(); }
        set { OwnerProperty.SetValue(value); }
    }
    
    void Awake()
    {        
        Messenger<bool>.AddListener("MainUICloseUpUpdate", SetSignature);
    }

    void OnDestroy()
    {
        Messenger<bool>.RemoveListener("MainUICloseUpUpdate", SetSignature);
    }

    private void SetSignature(bool close)
    {
        NGUITools.SetActive(gameObject, close);
        // The text is refreshed only when showing.
        if (close)
        {
            PlaneName = Dravinix.LocalizeUtils.GetPlaneName(Han.inst.CurrentPlaneId);
            Owner = LanguageManager.inst.GetValue("Owner") + UserProfile.inst.UserAlias;
        }
    }
}
