///
/// Summary: 切换头像页面物品的模型
///

using EZData;
using UnityEngine;

/// <summary>
/// Row model for one avatar in the switch-avatar list, with a bindable selected flag and selected
/// text.
/// </summary>
public class AvatarItemModel : CommonItemModel
{

    private readonly Property<string> _privateSelectedTextProperty = new Property<string>();

    public Property<string> SelectedTextProperty
    {
        get
        {
            return _privateSelectedTextProperty;
        }
    }

    /// <summary>
    /// Gets or sets the selected text.
    /// </summary>
    /// 
    public string SelectedText
    {
        get { return SelectedTextProperty.GetValue(); }
        set { SelectedTextProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateSelectedProperty = new Property<bool>();

    public Property<bool> SelectedProperty
    {
        get
        {
            return _privateSelectedProperty;
        }
    }


    public bool Selected
    {
        get { return SelectedProperty.GetValue(); }
        set { SelectedProperty.SetValue(value); }
    }

    //index
    public string Index { get; set; }

     
    /// <summary>
    /// 点击物品
    /// </summary>
    public void Click()
    {
        // Index is sent as the request argument, so it must be set before Click; this method does
        // not change Selected or SelectedText itself.
        MonoSingleton<Client>.inst.Request("ChangeAvatar", Index);
    }
}
