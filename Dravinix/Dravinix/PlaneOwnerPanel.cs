using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// Airport panel that names the owner of each team plane: one copy of the label template per
    /// plane, kept above the plane on screen.
    /// </summary>
    public class PlaneOwnerPanel : MonoSingleton<PlaneOwnerPanel>
    {
        public Text labelTemplate;
        public Camera cam;                              // Camera.main when not set
        public Vector3 offset = new Vector3(0, 10, 0);  // above the plane, in world units

        private readonly List<KeyValuePair<Transform, Text>> items = new List<KeyValuePair<Transform, Text>>();

        public void AddItem(GameObject planeObj, PlaneArrangementInfo info)
        {
            if (labelTemplate == null)
            {
                return;
            }
            var label = Instantiate(labelTemplate, labelTemplate.transform.parent);
            label.text = info.playerAlias;
            items.Add(new KeyValuePair<Transform, Text>(planeObj.transform, label));
        }

        void LateUpdate()
        {
            var viewCam = cam != null ? cam : Camera.main;
            if (viewCam == null)
            {
                return;
            }
            foreach (var item in items)
            {
                if (item.Key == null || item.Value == null)
                {
                    continue;
                }
                Vector3 screenPos = viewCam.WorldToScreenPoint(item.Key.position + offset);
                // Behind the camera the label is hidden.
                item.Value.gameObject.SetActive(screenPos.z > 0);
                item.Value.transform.position = screenPos;
            }
        }
    }
}
