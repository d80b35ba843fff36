/*
 * Binding context for the server list page: a localized Title and a Table of PhotonServerItemModel
 * rows, which PhotonServerPageLogic fills in ping order and later reads back by index.
 */
using UnityEngine;
using EZData;

public class PhotonServerModel : Context
{
    private readonly Property<string> _privateTitleProperty = new Property<string>();
    public Property<string> TitleProperty
    {
        get
        {
            return _privateTitleProperty;
        }
    }

    public string Title
    {
        get
        {
            return this.TitleProperty.GetValue();
        }
        set
        {
            this.TitleProperty.SetValue(value);
        }
    }

    private readonly Collection<PhotonServerItemModel> _privateTable = new Collection<PhotonServerItemModel>(false);
    public Collection<PhotonServerItemModel> Table
    {
        get
        {
            return _privateTable;
        }
    }
}
