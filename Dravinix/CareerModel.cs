using UnityEngine;

///
/// Descriptions: 单人战役界面数据模型
///

using EZData;

public class CareerModel : CommonModel
{


    /// <summary>
    /// 任务集合数据 collection
    /// </summary>
    private readonly Collection<CareerTaskItem> _privateTaskTable = new Collection<CareerTaskItem>(false);

    


    /// <summary>
    /// Stage labels 1 to 4 are bound as text, one per campaign step.
    /// </summary>
    private readonly Property<string> _privateStage1Property = new Property<string>();

    /// <summary>
    /// 第一阶段
    /// </summary>
    public string Stage1
    {
        get { return Stage1Property.GetValue(); }
        set { Stage1Property.SetValue(value); }
    }

    /// <summary>
    /// Stage1 Property.
    /// </summary>
    /// <returns>The property.</returns>
    public Property<string> Stage1Property
    {
        get
        {
            return _privateStage1Property;
        }
    }


    private readonly Property<string> _privateStage2Property = new Property<string>();

    /// <summary>
    /// 第二阶段
    /// </summary>
    public string Stage2
    {
        get { return Stage2Property.GetValue(); }
        set { Stage2Property.SetValue(value); }
    }

    /// <summary>
    /// Stage2 Property.
    /// </summary>
    /// <returns>The property.</returns>
    public Property<string> Stage2Property
    {
        get
        {
            return _privateStage2Property;
        }
    }


    private readonly Property<string> _privateStage3Property = new Property<string>();

    /// <summary>
    /// 第三阶段
    /// </summary>
    public string Stage3
    {
        get { return Stage3Property.GetValue(); }
        set { Stage3Property.SetValue(value); }
    }

    /// <summary>
    /// Stage3 Property.
    /// </summary>
    /// <returns>The property.</returns>
    public Property<string> Stage3Property
    {
        get
        {
            return _privateStage3Property;
        }
    }


    private readonly Property<string> _privateStage4Property = new Property<string>();

    /// <summary>
    /// 第四阶段
    /// </summary>
    public string Stage4
    {
        get { return Stage4Property.GetValue(); }
        set { Stage4Property.SetValue(value); }
    }

    /// <summary>
    /// Stage4 Property.
    /// </summary>
    /// <returns>The property.</returns>
    public Property<string> Stage4Property
    {
        get
        {
            return _privateStage4Property;
        }
    }


    /// <summary>
    /// Total stars are held as text ready for display, not as a number.
    /// </summary>
    private readonly Property<string> _privateTotalStarProperty = new Property<string>();

    /// <summary>
    /// 总共有的星数
    /// </summary>
    public string TotalStar
    {
        get { return TotalStarProperty.GetValue(); }
        set { TotalStarProperty.SetValue(value); }
    }

    /// <summary>
    /// TotalStar Property.
    /// </summary>
    /// <returns>The property.</returns>
    public Property<string> TotalStarProperty
    {
        get
        {
            return _privateTotalStarProperty;
        }
    }

 
    /// <summary>
    /// Gets the task table.
    /// </summary>
    /// <returns>The task table.</returns>
    public Collection<CareerTaskItem> TaskTable
    {
        get
        {
            return _privateTaskTable;
        }
    }
      


    


    /// <summary>
    /// 点击页面关闭按钮
    /// </summary>
    public void ClickClose()
    {
        // The page name must match the one registered with the page controller.
        PageController.inst.HidePage("CareerPage", null);
    }


    
}
