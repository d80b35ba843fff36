using Dravinix;

/// <summary>
/// How a career mission is shown: what its subtitle tells (DType with its number Para), its
/// terrain and its icon.
/// </summary>
public class CareerDisplayItem
{
    public CareerDisplayItem(GameMode mType, int missionID, CareerDisplayType dType, int para, string terrain, string missionIcon)
    {
        MType = mType;
        MissionID = missionID;
        DType = dType;
        Para = para;
        Terrain = terrain;
        MissionIcon = missionIcon;
    }

    public GameMode MType { get; private set; }
    public int MissionID { get; private set; }
    public CareerDisplayType DType { get; private set; }
    public int Para { get; private set; }
    public string Terrain { get; private set; }
    public string MissionIcon { get; private set; }
}
