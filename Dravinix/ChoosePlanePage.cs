/*
 * Implements the plane-choosing page: a list of plane rows, three stored slots, and the taps that
 * move planes between them. ChoosePlanePage creates the ChoosePlaneModel, builds its rows from the
 * owned and hired planes in PlaneRecordMgr, and rebuilds them when the user profile updates.
 * Tapping a slot button sets CurrentChoosePlaneIndex. Tapping a row writes that row's plane into
 * PlaneRecordMgr's Plane1 to Plane3, then refreshes every row's selection marker and the three
 * slot displays. PlaneRecordMgr is the shared state that both the rows and the slots read.
 */
using EZData;
using MyDebug;
using System.Collections;
using System.Linq;

/// <summary>
/// One row of the list. It keeps a back-reference to the page model so a tap can read the current
/// slot and trigger the refreshes.
/// </summary>
public class ChoosePlaneItemModel : BasicChoosePlaneItemModel
{
    public ChoosePlaneItemModel(ChoosePlaneModel choosePlaneModel)
    {
        ChoosePlaneModel = choosePlaneModel;
    }

    public ChoosePlaneModel ChoosePlaneModel { get; set; }

    /// <summary>
    /// True for a hired plane whose hire is no longer active; rows with this flag ignore taps.
    /// </summary>
    private readonly Property<bool> _privateIsExpiredProperty = new Property<bool>();
    public Property<bool> IsExpiredProperty
    {
        get
        {
            return _privateIsExpiredProperty;
        }
    }
    public bool IsExpired
    {
        get
        {
            return this.IsExpiredProperty.GetValue();
        }

        set
        {
            this.IsExpiredProperty.SetValue(value);
        }
    }


    /// <summary>
    /// Writes this row's plane into the slot chosen by CurrentChoosePlaneIndex. If the plane
    /// already sits in another slot, the two slots swap: with Plane1 A, Plane2 B and slot 0 active,
    /// tapping B leaves Plane1 B and Plane2 A. The basic plane skips the swap check and is written
    /// straight in, so it can fill more than one slot. Tapping the plane already in the active slot
    /// changes nothing. Empty or expired rows return early.
    /// </summary>
    public void OnTapChoose()
    {
        if (string.IsNullOrEmpty(planeCode) || IsExpired)
        {
            return;
        }

        var basicPlane = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetBasicPlane();

        Debug.Log("Basic plane :  " + basicPlane);

        Debug.Log(planeCode);
        Debug.Log(PlaneRecordMgr.inst.Plane1);
        Debug.Log(PlaneRecordMgr.inst.Plane3);
        Debug.Log(PlaneRecordMgr.inst.Plane2);
        // Snapshot taken before any slot is written, so a swap can move the active slot's previous
        // plane into the other slot.
        var oldPlane1 = PlaneRecordMgr.inst.Plane1;
        var oldPlane2 = PlaneRecordMgr.inst.Plane2;
        var oldPlane3 = PlaneRecordMgr.inst.Plane3;

        if (ChoosePlaneModel.CurrentChoosePlaneIndex == 0)
        {
            if (planeCode == basicPlane)
            {
                PlaneRecordMgr.inst.Plane1 = planeCode;
            }
            else if (planeCode == PlaneRecordMgr.inst.Plane2)
            {
                PlaneRecordMgr.inst.Plane1 = planeCode;
                PlaneRecordMgr.inst.Plane2 = oldPlane1;
            }
            else if (planeCode == PlaneRecordMgr.inst.Plane3)
            {
                PlaneRecordMgr.inst.Plane1 = planeCode;
                PlaneRecordMgr.inst.Plane3 = oldPlane1;
            }
            else if (planeCode != oldPlane1)
            {
                PlaneRecordMgr.inst.Plane1 = planeCode;
            }
        }
        else if (ChoosePlaneModel.CurrentChoosePlaneIndex == 1)
        {
            if (planeCode == basicPlane)
            {
                PlaneRecordMgr.inst.Plane2 = planeCode;
            }
            else if (planeCode == PlaneRecordMgr.inst.Plane1)
            {
                PlaneRecordMgr.inst.Plane2 = planeCode;
                PlaneRecordMgr.inst.Plane1 = oldPlane2;
            }
            else if (planeCode == PlaneRecordMgr.inst.Plane3)
            {
                PlaneRecordMgr.inst.Plane2 = planeCode;
                PlaneRecordMgr.inst.Plane3 = oldPlane2;
            }
            else if (planeCode != oldPlane2)
            {
                PlaneRecordMgr.inst.Plane2 = planeCode;
            }
        }
        else if (ChoosePlaneModel.CurrentChoosePlaneIndex == 2)
        {

            if (planeCode == basicPlane)
            {
                PlaneRecordMgr.inst.Plane3 = planeCode;
            }
            else if (planeCode == PlaneRecordMgr.inst.Plane1)
            {
                PlaneRecordMgr.inst.Plane3 = planeCode;
                PlaneRecordMgr.inst.Plane1 = oldPlane3;
            }
            else if (planeCode == PlaneRecordMgr.inst.Plane2)
            {
                PlaneRecordMgr.inst.Plane3 = planeCode;
                PlaneRecordMgr.inst.Plane2 = oldPlane3;
            }
            else if (planeCode != oldPlane3)
            {
                PlaneRecordMgr.inst.Plane3 = planeCode;
            }
        }

        // Both refresh from the slots just written: first every row's selection marker, then the
        // three slot displays.
        ChoosePlaneModel.IsSelected();
        ChoosePlaneModel.BindingPlane();
    }

    /// <summary>
    /// Marks the row as selected when its plane is in any slot and picks the marker for the first
    /// matching slot. For example, a basic plane held in slots 2 and 3 shows slot 2's marker. An
    /// empty row is just deselected, and SelectIdxSprite is left as it was.
    /// </summary>
    public void SetSelected()
    {
        if (!string.IsNullOrEmpty(planeCode))
        {
            string[] arr = new string[] { PlaneRecordMgr.inst.Plane1, PlaneRecordMgr.inst.Plane2, PlaneRecordMgr.inst.Plane3 };

            bool isSelected = false;
            string selectIdxSprite = null;
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == planeCode)
                {
                    selectIdxSprite = GetSelectIdxSprite(i);
                    isSelected = true;
                    break;
                }
            }

            SelectIdxSprite = selectIdxSprite;
            IsSelected = isSelected;
        }
        else
        {
            IsSelected = false;
        }
    }
}

public class ChoosePlaneModel : BasicChoosePlanePageModel
{
    public ChoosePlaneModel()
    {
    }

    /// <summary>
    /// Each slot button sets the zero-based slot that the next row tap will fill.
    /// </summary>
    public void ClickPlane1()
    {
        Debug.Log("ClickPlane1");
        CurrentChoosePlaneIndex = 0;
    }

    public void ClickPlane2()
    {
        Debug.Log("ClickPlane2");
        CurrentChoosePlaneIndex = 1;
    }

    public void ClickPlane3()
    {
        Debug.Log("ClickPlane3");
        CurrentChoosePlaneIndex = 2;
    }

    /// <summary>
    /// Copies the three stored slots into the slot display properties, in order.
    /// </summary>
    public void BindingPlane()
    {
        var arr = new string[] { PlaneRecordMgr.inst.Plane1, PlaneRecordMgr.inst.Plane2, PlaneRecordMgr.inst.Plane3 };

        RefreshPlanes(arr);
    }

    /// <summary>
    /// Recomputes the selection marker of every row, casting each table item to
    /// ChoosePlaneItemModel, which is the only row type InitPage adds.
    /// </summary>
    public void IsSelected()
    {
        for (int i = 0; i < Table.Count; i++)
        {
            var item = (ChoosePlaneItemModel)Table.GetItem(i);
            item.SetSelected();
        }
    }
}

public class ChoosePlanePage : BasePage
{
    private ChoosePlaneModel choosePlaneModel;

    public ChoosePlanePage()
    {
    }

    /// <summary>
    /// Creates the model, makes it the view's binding context, links it back to this page for
    /// closing, and starts on the first slot.
    /// </summary>
    private void Awake()
    {
        choosePlaneModel = new ChoosePlaneModel();
        View.SetContext(choosePlaneModel);
        choosePlaneModel.basePage = this;
        choosePlaneModel.CurrentChoosePlaneIndex = 0;
    }

    public override void OnCreate(Hashtable param)
    {

    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);

        InitPage();
    }

    /// <summary>
    /// The listener is added on enable and removed on disable, so profile updates rebuild the page
    /// only while it is enabled.
    /// </summary>
    private void OnEnable()
    {
        Messenger.AddListener("UserProfileUpdated", UserProfileUpdated);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener("UserProfileUpdated", UserProfileUpdated);
    }

    void UserProfileUpdated()
    {
        InitPage();
    }

    /// <summary>
    /// Rebuilds the list with at least five rows, reusing existing table rows by index and adding
    /// new ones as needed. Owned planes fill the first rows. Hired planes follow in HirePlanes key
    /// order and are marked expired when their hire is not active. Remaining rows are emptied. With
    /// 2 owned planes and 1 hired plane, count is 3 and five rows result: rows 0-1 owned, row 2
    /// hired, rows 3-4 empty.
    /// </summary>
    void InitPage()
    {
        choosePlaneModel.Title = LanguageManager.inst.GetValue("ChoosePlaneTitle");
        choosePlaneModel.Tip = LanguageManager.inst.GetValue("ChoosePlaneTip");
        choosePlaneModel.BindingPlane();

        var count = PlaneRecordMgr.inst.OwnerPlanes.Count + PlaneRecordMgr.inst.HirePlanes.Count;

        var hirePlanes = PlaneRecordMgr.inst.HirePlanes.Keys.ToList();

        for (int i = 0; i < (count >= 5 ? count : 5); i++)
        {
            ChoosePlaneItemModel itemModel;

            if (choosePlaneModel.Table.Count >= i + 1)
            {
                itemModel = (ChoosePlaneItemModel)choosePlaneModel.Table.GetItem(i);
            }
            else
            {
                itemModel = new ChoosePlaneItemModel(choosePlaneModel);
                choosePlaneModel.Table.Add(itemModel);
            }

            if (i < PlaneRecordMgr.inst.OwnerPlanes.Count)
            {
                itemModel.SetPlaneData(PlaneRecordMgr.inst.OwnerPlanes[i]);
                itemModel.IsExpired = false;
            }
            else if (i < count)
            {
                // The index into hirePlanes is the row index minus the owned-plane count.
                if (hirePlanes.Count > i - PlaneRecordMgr.inst.OwnerPlanes.Count)
                {
                    var planeName = hirePlanes[i - PlaneRecordMgr.inst.OwnerPlanes.Count];
                    itemModel.SetPlaneData(planeName);

                    if (PlaneRecordMgr.inst.IsInHireOfPlane(planeName))
                    {
                        itemModel.IsExpired = false;
                    }
                    else
                    {
                        itemModel.IsExpired = true;
                    }
                }
            }
            else
            {
                itemModel.SetPlaneData(null);
            }
        }

        // Runs after every row has its plane, because the markers compare each row's code with the
        // slots.
        choosePlaneModel.IsSelected();
    }

    public override void OnFinishDismiss(Hashtable param)
    {
        base.OnFinishDismiss(param);

        Messenger.Broadcast("RefreshGameModePage");
    }
}
