/*
 * Holds the bindable data for one avatar cell in a list: id, icon sprite, ownership state,
 * selection flag and tip visibility. Each public property keeps no value of its own. Its get and
 * set pass through to a private UIBinding property object, which is created with the instance and
 * never replaced.
 */
namespace VelviVo
{
using UIBinding;
using XLua;

[Hotfix]
public class AvatarContext : ItemContext
{
    //==========================================================================================
    // Bindings

    #region Bindings

    private readonly Property<string> _privateIdProperty = new Property<string>();

    public string Id
    {
        get
        {
            return this._privateIdProperty.GetValue();
        }

        set
        {
            this._privateIdProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateIconProperty = new Property<string>();

    public string Icon
    {
        get
        {
            return this._privateIconProperty.GetValue();
        }

        set
        {
            this._privateIconProperty.SetValue(value);
        }
    }

    private readonly IntProperty _privateStateProperty = new IntProperty();

    /// <summary>
    /// =0已拥有 =1已装备 =2未拥有
    /// </summary>
    public int State
    {
        // AvatarEdit_Avatar only ever writes 0, 1 or 2 here. It recomputes the value from
        // ownership and the current avatar.
        get
        {
            return this._privateStateProperty.GetValue();
        }

        set
        {
            this._privateStateProperty.SetValue(value);
        }
    }

    private readonly BoolProperty _privateSelectedProperty = new BoolProperty();

    public bool Selected
    {
        // The page's selection handler sets this to false on the previously selected item before
        // setting it to true on the new one.
        get
        {
            return this._privateSelectedProperty.GetValue();
        }

        set
        {
            this._privateSelectedProperty.SetValue(value);
        }
    }

    private readonly BoolProperty _privateTipVisibleProperty = new BoolProperty();

    public bool TipVisible
    {
        get
        {
            return this._privateTipVisibleProperty.GetValue();
        }

        set
        {
            this._privateTipVisibleProperty.SetValue(value);
        }
    }

    #endregion
}
}
