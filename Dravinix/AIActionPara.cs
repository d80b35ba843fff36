/// <summary>
/// NPC行为参数
/// </summary>
public class AIActionPara {
	/// <summary>
	/// 行为级别
	/// </summary>
	private int actionLev;
	/// <summary>
	/// 最大单次探测时间
	/// </summary>
	private float searchDuration;
	/// <summary>
	/// 单次探测后的休息间隔
	/// </summary>
	private float[] searchInterval;
	/// <summary>
	/// 炮弹状态 开火概率
	/// </summary>
	private float fireProb;
	/// <summary>
	/// 导弹状态 反应时间
	/// </summary>
	private float reactDelay;
	/// <summary>
	/// 过弯决定
	/// </summary>
	private float enterSpecialProb;

	/// <summary>
	/// searchInterval is kept as given and SearchInterval hands back that same array.
	/// </summary>
	public AIActionPara (int actionLev, float searchDuration, float[] searchInterval, float fireProb, float reactDelay,
	                     float enterSpecialProb)
	{
		this.actionLev = actionLev;
		this.searchDuration = searchDuration;
		this.searchInterval = searchInterval;
		this.fireProb = fireProb;
		this.reactDelay = reactDelay;
		this.enterSpecialProb = enterSpecialProb;
	}
		
	/// <summary>
	/// A row of AIActionParaMgr's table, which keeps only the plane level that it looks rows up by.
	/// </summary>
	public AIActionPara (int planeLev, int priorLev, float prob, float[] prob4UpStep, float dogFightDistance,
	                     float dogFightDistanceHeightScale, float belowBack)
	{
		this.planeLev = planeLev;
	}

	private int planeLev;

	public int PlaneLev {
		get {
			return this.planeLev;
		}
	}

	public int ActionLev {
		get {
			return this.actionLev;
		}
	}

	public float SearchDuration {
		get {
			return this.searchDuration;
		}
	}

	/// <summary>
	/// Returns the stored array, so callers can change it in place.
	/// </summary>
	public float[] SearchInterval {
		get {
			return this.searchInterval;
		}
	}

	public float FireProb {
		get {
			return this.fireProb;
		}
	}

	public float ReactDelay {
		get {
			return this.reactDelay;
		}
	}

	public float EnterSpecialProb {
		get {
			return this.enterSpecialProb;
		}
	}

	public override string ToString ()
	{
		// The array prints as its type name, not its elements.
		return string.Format ("[AIActionPara: actionLev={0}, searchDuration={1}, searchInterval={2}, fireProb={3}, reactDelay={4}, enterSpecialProb={5}]", actionLev, searchDuration, searchInterval, fireProb, reactDelay, enterSpecialProb);
	}
}
