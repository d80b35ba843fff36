/*
 * When this object is destroyed, each non-null entry of relativeObjs is deactivated, not
 * destroyed; a null array does nothing.
 */
using UnityEngine;

public class DestroyRelative : MonoBehaviour
{
    public GameObject[] relativeObjs;

    void OnDestroy()
    {
        if (relativeObjs != null)
        {
            for (int i = 0; i < relativeObjs.Length; i++)
            {
                if (relativeObjs[i] != null)
                {
                    relativeObjs[i].SetActive(false);
                }
            }
        }
    }
}
