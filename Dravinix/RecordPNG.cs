/*
 * Saves each object in gos to its own PNG file. The Start coroutine activates one object at a
 * time, deactivates the previous one and sets record. OnPostRender then reads the screen, trims
 * the transparent border, and writes the image under PlanePNGs/, named after the object. The
 * record flag passes each capture from the coroutine to the render callback, so one frame per
 * object is saved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CYBEVIO;

// 这个类 会把场景中放好在列表中的飞机依次存为PNG文件

public class RecordPNG : MonoBehaviour
{

    const string dir = "PlanePNGs/";

    public List<GameObject> gos = new List<GameObject>();	//和场景中一一对应 会依次自动选中每个飞机 并存下来那1个飞机的PNG图


    bool record;

    GameObject currentgo;
    void Awake()
    {
        // A fixed capture frame rate makes game time advance by 1/25 s per frame, however fast
        // rendering runs.
        Time.captureFramerate = 25;
    }

    [ContextMenu("GetPlanes")]
    public void GetPlanes()
    {
        // Replaces the list with the direct children of the scene object named Planes, in
        // hierarchy order.
        GameObject go = GameObject.Find("Planes");
        gos.Clear();
        for (int i = 0; i < go.transform.childCount; i++)
        {
            gos.Add(go.transform.GetChild(i).gameObject);
        }
    }

    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < gos.Count; i++)
        {
            if (currentgo != null)
            {
                NGUITools.SetActive(currentgo, false);
            }

            currentgo = gos[i];

            if (currentgo != null)
            {
                record = true;
                NGUITools.SetActive(currentgo, true);
                yield return new WaitForEndOfFrame();
                // The extra frame gives OnPostRender a chance to save this object before the next
                // one replaces it.
                yield return null;
            }
        }
    }

    void OnPostRender()
    {
        if (record)
        {
            Texture2D image = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
            image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            image.Apply();
            image = TextureTools.TrimAlpha(image);
            if (image != null)
            {
                byte[] bytes = image.EncodeToPNG();
                if (currentgo != null)
                {
                    string name = currentgo.name + ".png";
                    File.WriteAllBytes(dir + name, bytes);
                }
            }
            record = false;
        }
    }
}
