/*
 * Base for pages bound to a CommonModel: Awake creates the model and sets it on the required
 * NguiRootContext, then Start runs the subclass's InitPage and marks started.
 */
using UnityEngine;
using EZData;
using MyDebug;
using Debug = MyDebug.Debug;

[RequireComponent(typeof(NguiRootContext))]
public abstract class CommonPage : MonoBehaviour
{
    NguiRootContext view;
    protected CommonModel root;
    public bool started;

    public NguiRootContext View
    {
        get
        {
            // The component is fetched once and cached; if it is absent, an error is logged and
            // null is returned.
            if (view == null)
            {
                view = GetComponent<NguiRootContext>();
                if (view == null)
                {
                    Debug.LogError("NguiRootContext not exit");
                }
            }

            return view;
        }
    }

    void Awake()
    {
        root = new CommonModel();
        View.SetContext(root);
    }

    void Start()
    {
        InitPage();
        started = true;

    }

	public bool MoveToFirstChild = false;
    public abstract void InitPage();
}
