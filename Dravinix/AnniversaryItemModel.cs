/*
 * Row model for the anniversary gift table, adding an observable item count to CommonItemModel;
 * ItemCount reads and writes through ItemCountProperty so bound views follow changes.
 */
using UnityEngine;
///
/// Summary: 周年庆页面物品的模型
///

public class AnniversaryItemModel : CommonItemModel
{


    private readonly EZData.Property<int> _privateItemCountProperty = new EZData.Property<int>();

    public EZData.Property<int> ItemCountProperty
    {
        get
        {
            return _privateItemCountProperty;
        }
    }

    /// <summary>
    /// Gets or sets the item count.
    /// </summary>
    public int ItemCount
    {
        get { return ItemCountProperty.GetValue(); }
        set { ItemCountProperty.SetValue(value); }
    }
     
}
