/*
 * Draws connector lines for a tech-tree node from a numeric bound value taken as the node's
 * position. ApplyNewValue asks CalcLineCount how many lines that position needs and instantiates
 * them from linePrefab under this object. CalcLineLocalEulers supplies the angle of a lone line.
 * Lines are built only once: after any exist, later values change nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UIBinding;
using System.Collections.Generic;

public class TechTreeLineBinding : NumericBinding {
    public GameObject linePrefab;

    private List<GameObject> lineGos = new List<GameObject>(2);

    protected override void ApplyNewValue(double val)
    {
        // The cast truncates, so 7.9 is treated as position 7.
        int techPos = (int)val;
        int lineCount = CalcLineCount(techPos);
        // With no prefab assigned nothing is added, so lineGos stays empty and a later value can
        // still build the lines.
        if (lineCount == 0 || lineGos.Count > 0)
        {
            return;
        }
        if (linePrefab != null)
        {
            lineGos.Clear();
            // Two lines fan out at −30 and +30 degrees, each 10 by 200.
            if (lineCount == 2) { 
                {
                    GameObject go = GameObject.Instantiate(linePrefab, transform);
                    if (go != null)
                    {
                        RectTransform rt = go.GetComponent<RectTransform>();
                        rt.localScale = Vector3.one;
                        rt.anchoredPosition3D = Vector3.zero;
                        rt.localEulerAngles = new Vector3(0, 0, -30);
                        rt.sizeDelta = new Vector2(10, 200);
                        // Moving the line to the first child slot draws it behind this node's
                        // other UI children.
                        rt.SetAsFirstSibling();
                        lineGos.Add(go);
                    }
                }
                {
                    GameObject go = GameObject.Instantiate(linePrefab, transform);
                    if (go != null)
                    {
                        RectTransform rt = go.GetComponent<RectTransform>();
                        rt.localScale = Vector3.one;
                        rt.anchoredPosition3D = Vector3.zero;
                        rt.localEulerAngles = new Vector3(0, 0, 30);
                        rt.sizeDelta = new Vector2(10, 200);
                        rt.SetAsFirstSibling();
                        lineGos.Add(go);
                    }
                }
                
            } else if (lineCount == 1) {
                GameObject go = GameObject.Instantiate(linePrefab, transform);
                if (go != null)
                {
                    RectTransform rt = go.GetComponent<RectTransform>();
                    rt.localScale = Vector3.one;
                    rt.anchoredPosition3D = Vector3.zero;
                    rt.localEulerAngles = CalcLineLocalEulers(techPos);
                    rt.sizeDelta = new Vector2(10, 180);
                    rt.SetAsFirstSibling();
                    lineGos.Add(go);
                }
            }
        }
    }
    
    private int CalcLineCount(int techPos) {
      int count = 1;
      // Position 16 gets no line, positions 2, 7 and 13 get two, and every other position gets
      // one.
      if (techPos == 16) {
          count = 0;
      } else if (techPos==2 || techPos==7 || techPos==13) {
         count =2;
      }
      return count;
    }
    
    private Vector3 CalcLineLocalEulers(int techPos) {
        Vector3 v = Vector3.zero;
        // Any position not listed here keeps a zero rotation.
        if (techPos==5 || techPos==10 || techPos==14) {
            v = new Vector3(0, 0, -30);
        } else if (techPos==6 || techPos==11 || techPos==15) {
            v = new Vector3(0, 0, 30);
        }
        return v;
    }
}
