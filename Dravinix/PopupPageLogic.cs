/*
 * PopupModel exposes a view-bindable Vector3 position. PopupPageLogic binds a new PopupModel in
 * Awake and, on each enable, copies the "PopupPosition" entry from TempData into it.
 */
using UnityEngine;

public class PopupModel : CommonModel
{
    private readonly EZData.Property<Vector3> _privatePopupPositionProperty = new EZData.Property<Vector3>();
    public EZData.Property<Vector3> PopupPositionProperty
    {
        get { return _privatePopupPositionProperty; }
    }

    public Vector3 PopupPosition
    {
        get
        {
            return this.PopupPositionProperty.GetValue();
        }
        set
        {
            this.PopupPositionProperty.SetValue(value);
        }
    }
}

public class PopupPageLogic : CommonPage
{
    void Awake()
    {
        root = new PopupModel();

        View.SetContext(root);
    }

    public override void InitPage()
    {

    }

    void OnEnable()
    {
        PopupModel m = (PopupModel)root;
        // TempData must already hold a boxed Vector3 under this key, because the unboxing cast
        // fails on null or any other type.
        m.PopupPosition = (Vector3)MonoSingleton<TempData>.inst.Get("PopupPosition");
    }
}
