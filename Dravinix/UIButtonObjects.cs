using UnityEngine;

/// <summary>
/// A tab button: a click shows its objects and hides those of the other UIButtonObjects beside it.
/// </summary>
public class UIButtonObjects : MonoBehaviour
{
    public GameObject[] objects = new GameObject[0];

    public void OnClick()
    {
        foreach (var tab in transform.parent.GetComponentsInChildren<UIButtonObjects>(true))
        {
            foreach (var o in tab.objects)
            {
                if (o != null)
                {
                    o.SetActive(tab == this);
                }
            }
        }
    }
}
