/*
 * The EZData context that CommonPage creates and binds in Awake. It holds a title, the title's
 * colour, a message, a tip and three tables of CommonItemModel rows. Pages derived from CommonPage
 * reach it through the protected root field.
 */
using EZData;
using UnityEngine;

using MyDebug;
using Debug = MyDebug.Debug;

public class CommonModel : EZData.Context
{
    private readonly EZData.Property<string> _privateTitleProperty = 
        new EZData.Property<string>();

    /// <summary>
    /// Colour bound alongside the title string; the two are set separately.
    /// </summary>
    private readonly EZData.Property<UnityEngine.Color> _privateTitleColorProperty = 
        new EZData.Property<UnityEngine.Color>();
    
    private readonly EZData.Property<string> _privateMsgProperty = 
        new EZData.Property<string>();

    private readonly EZData.Property<string> _privateTipProperty = 
        new EZData.Property<string>();
    
    /// <summary>
    /// All three tables start empty and are built with the same false constructor argument.
    /// </summary>
    private readonly EZData.Collection<CommonItemModel> _privateTable = 
        new EZData.Collection<CommonItemModel>(false);

    private readonly EZData.Collection<CommonItemModel> _privateTable2 = 
        new EZData.Collection<CommonItemModel>(false);

    private readonly EZData.Collection<CommonItemModel> _privateTable3 = 
        new EZData.Collection<CommonItemModel>(false);

    /// <summary>
    /// The getters return the EZData property or collection objects for binding, and the plain
    /// properties read and write values through them. The tables have only getters, so callers can
    /// change their contents but cannot replace them.
    /// </summary>
    public EZData.Property<string> TitleProperty
    {
        get { return _privateTitleProperty; }
    }

    public string Title
    {
        get
        {
            return TitleProperty.GetValue();
        }
        set
        {
            TitleProperty.SetValue(value);
        }
    }

    public EZData.Property<UnityEngine.Color> TitleColorProperty
    {
        get { return _privateTitleColorProperty; }
    }

    public UnityEngine.Color TitleColor
    {
        get
        {
            return TitleColorProperty.GetValue();
        }
        set
        {
            TitleColorProperty.SetValue(value);
        }
    }

    public EZData.Property<string> MsgProperty
    {
        get { return _privateMsgProperty; }
    }

    public string Msg
    {
        get
        {
            return MsgProperty.GetValue();
        }
        set
        {
            MsgProperty.SetValue(value);
        }
    }

    public EZData.Property<string> TipProperty
    {
        get { return _privateTipProperty; }
    }

    public string Tip
    {
        get
        {
            return TipProperty.GetValue();
        }
        set
        {
            TipProperty.SetValue(value);
        }
    }

    public EZData.Collection<CommonItemModel> Table
    {
        get { return _privateTable; }
    }

    public EZData.Collection<CommonItemModel> Table2
    {
        get { return _privateTable2; }
    }

    public EZData.Collection<CommonItemModel> Table3
    {
        get { return _privateTable3; }
    }

	/// <summary>
	/// Close only writes a log line through MyDebug.Debug, which the using alias puts in place of
	/// UnityEngine's Debug.
	/// </summary>
	public void Close(){
		Debug.Log ("Close Page");
	}
}
