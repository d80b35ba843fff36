/*
 * Pages through plane class buttons four at a time under an NGUI grid. Buttons that are visible
 * through their NGUIVisibilityBinding, or that have no binding, are kept in inspector order. The
 * page is either chosen to contain the button whose Class_Active child is visible, or advanced by
 * the right button and wrapped back to 1. Buttons on the current page are activated and renamed
 * ord_00, ord_01 and so on before Reposition lays out the grid. The right button shows only when
 * there is more than one page.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwitchPlaneClassCtl : MonoBehaviour
{
    public UIGrid btnsParentGrid;
    public GameObject[] classBtnsInOriginOrder;
    public GameObject rightBtn;
    /// <summary>
    /// Buttons per page. currenPage counts from 1.
    /// </summary>
    private int PAGE_CAP = 4;
    private int currenPage = 1;

    public SwitchPlaneClassCtl()
    {
    }

    private void Start()
    {
        this.Refresh();
    }

    public void Refresh()
    {
        this.RefreshContent(true);
    }

    public void OnTapRightBtn()
    {
        this.currenPage++;
        this.RefreshContent(false);
    }

    private void RefreshContent(bool findCurrentPage = false)
    {
        List<GameObject> visableBtnsInOriginOrder = this.GetVisableBtnsInOriginOrder();
        if (findCurrentPage)
        {
            int num = 0;
            for (int i = 0; i < visableBtnsInOriginOrder.Count; i++)
            {
                if (visableBtnsInOriginOrder[i] != null)
                {
                    Transform transform = visableBtnsInOriginOrder[i].transform.FindChild("Class_Active");
                    NGUIVisibilityBinding component = transform.GetComponent<NGUIVisibilityBinding>();
                    if (component != null && component.Visible)
                    {
                        num = i;
                        break;
                    }
                }
            }
            // Example: an active button at index 5 gives floor(5 / 4) + 1 = page 2. If no button
            // is active, the index stays 0 and the page is 1.
            this.currenPage = Mathf.FloorToInt((float) num/(float) this.PAGE_CAP) + 1;
            if (this.currenPage < 1)
            {
                this.currenPage = 1;
            }
        }
        int count = visableBtnsInOriginOrder.Count;
        int num2 = Mathf.CeilToInt((float) count/(float) this.PAGE_CAP);
        if (num2 < 1)
        {
            num2 = 1;
        }
        this.rightBtn.SetActive(num2 > 1);
        // Wraps the paging. Example: with 6 buttons there are 2 pages, so a tap on page 2 moves to
        // 3, which resets here to 1.
        if (this.currenPage > num2)
        {
            this.currenPage = 1;
        }
        int num3 = 0;
        for (int j = 0; j < visableBtnsInOriginOrder.Count; j++)
        {
            int num4 = Mathf.FloorToInt((float) j/(float) this.PAGE_CAP) + 1;
            if (num4 == this.currenPage)
            {
                this.SetVisiable(visableBtnsInOriginOrder[j], true, num3);
                num3++;
            }
            else
            {
                this.SetVisiable(visableBtnsInOriginOrder[j], false, 0);
            }
        }
        // Fills a short last page with buttons from the start. Example: with 6 buttons, page 2
        // shows indices 4 and 5 as ord_00 and ord_01, then indices 0 and 1 as ord_02 and ord_03.
        if (num3 < visableBtnsInOriginOrder.Count && num3 < this.PAGE_CAP)
        {
            for (int k = 0; k < visableBtnsInOriginOrder.Count; k++)
            {
                this.SetVisiable(visableBtnsInOriginOrder[k], true, num3);
                num3++;
                if (num3 >= this.PAGE_CAP)
                {
                    break;
                }
            }
        }
        this.btnsParentGrid.Reposition();
    }

    private void SetVisiable(GameObject obj, bool visbale, int order = 0)
    {
        obj.SetActive(visbale);
        if (visbale)
        {
            obj.name = this.MakeOrderStr(order);
        }
    }

    /// <summary>
    /// Pads to two digits so the names compare in order as strings, putting ord_03 before ord_10.
    /// </summary>
    private string MakeOrderStr(int x)
    {
        if (x < 10)
        {
            return "ord_0" + x;
        }
        return "ord_" + x;
    }

    public List<GameObject> GetVisableBtnsInOriginOrder()
    {
        List<GameObject> list = new List<GameObject>();
        GameObject[] array = this.classBtnsInOriginOrder;
        for (int i = 0; i < array.Length; i++)
        {
            GameObject gameObject = array[i];
            if (gameObject != null)
            {
                bool flag = false;
                NGUIVisibilityBinding component = gameObject.GetComponent<NGUIVisibilityBinding>();
                if (component == null)
                {
                    flag = true;
                }
                else if (component.Visible)
                {
                    flag = true;
                }
                if (flag)
                {
                    list.Add(gameObject);
                }
            }
        }
        return list;
    }
}
