/*
 * Sets the attached UIAnchor to the top edge when the channel manager's IsAppStoreChina check
 * passes and to the bottom otherwise, then triggers a screen resize so the change applies; without
 * an anchor nothing happens.
 */
using UnityEngine;

public class ChinaTipAdaptor : MonoBehaviour {
    
    public UIAnchor anchor;

    void Awake()
    {
        if (anchor != null)
        {
            if (MonoBehaviourSingleton<ChannelManager>.inst.IsAppStoreChina())
            {
                anchor.side = UIAnchor.Side.Top;
            }
            else
            {
                anchor.side = UIAnchor.Side.Bottom;
            }

            UICamera.TriggerOnScreenResize();
        }

    }
}
