/*
 * Tracks ammo for one weapon category: how much each weapon has left, how much has been consumed
 * this session, and which weapon is selected. The base class holds the shared logic. Each subclass
 * sets the type, free weapon and profile key in InitData, and supplies the server request and
 * broadcast messages. LoadWeapon sets the ammo left and purchases add to it, while ConsumeWeapon
 * records use separately, so GetAmountLeftWithConsume subtracts one from the other. The free
 * weapon and tutorial mode count as unlimited ammo, and the selection is saved to the local
 * profile under localProfileKey.
 */
using UnityEngine;
using System.Collections.Generic;

//
// 
// 包含武器子弹剩余数的修改与汇报.
//
//
public abstract class BaseWeanponRecordMgr : MonoBehaviour {
	protected string activeWeapon;
	protected string freeWeapon;
	protected string localProfileKey;
	protected WeaponType weaponType; 
	//武器种类和对应的剩余数量(子弹).
	protected Dictionary<string, int> weaponAmountLeft = new Dictionary<string, int>();
	//当前会话内每种武器累计消耗的子弹数.
	protected Dictionary<string, int> consumeWeaponAmount = new Dictionary<string, int>();
	protected BaseWeanponRecordMgr() {
	}

	#region private data interface 
	protected abstract void InitData ();
	#endregion
	 

	#region 继承类独有的差异化实现.
	// 每一种武器管理器实现的对应C#Client接口函数
	// * PurchaseCannonAmt
	// * PurchaseMissileGr
	protected abstract void RequestPurchase(string weaponName, int waresID);
	protected abstract void BroadcastMsgAfterSwitch (string weaponName);
	protected abstract void BroadcastMsgAfterAmountUpdate ();
	#endregion

	#region public interface
	// 登录时读到的信息可以通过这个来更新, 
	public void LoadWeapon( string json ){
		// Previous amounts are dropped, not merged; a value that fails TryParse is stored as 0.
		weaponAmountLeft.Clear();

		object obj = MiniJSON.Json.Deserialize(json);
		if(obj is Dictionary<string,object>){
			Dictionary<string,object> data = (Dictionary<string,object>)obj;
			foreach( KeyValuePair<string,object> item in data ){
				int amountLeft = 0;
				int.TryParse ( item.Value.ToString(), out amountLeft );
				WeaponAttr weaponAttr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(item.Key);
				// Only weapons whose attribute type matches this manager are kept, so one JSON
				// object covering every category can be passed to each manager.
				if( weaponAttr != null && weaponAttr.WType == weaponType ){
					weaponAmountLeft[item.Key] = amountLeft;
				}
			}
		}
	}

	// 子弹数录入
	public void TakeSnapshot(){
		// Starts a new consumption session and falls back to the free weapon if the selected one
		// has no stored ammo.
		consumeWeaponAmount.Clear();
		// 检查本次剩余子弹数量.
		int cnt = GetAmountLeft( activeWeapon );
		if( 0 >= cnt ){
			SwitchWeapon(freeWeapon);
		}
	}

	public void ClearWeapon(){
		LoadWeapon( null );
	}

	// 用来消费 
	public void PurchaseWeapon( string weaponName, int waresID ){
		// 入账和切换是需要立即计算的。
		WeaponAttr attr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(weaponName);
		WeaponWares wares = null;
		// waresID indexes the weapon's ware list, and that ware's Time is the amount credited.
		if(waresID < attr.WaresList.Count){
			wares = attr.WaresList[waresID];
		}
		AddWeaponLeftAmount( weaponName, wares.Time );
		// The credit and the switch are applied locally before the server request is sent.
		SwitchWeapon(weaponName);
		// 远程更新
		RequestPurchase( weaponName, waresID );
	}
	#endregion





	#region 选择武器
	/// <summary>
	/// With no saved value, the free weapon is used as the default.
	/// </summary>
	public void LoadLocalActiveWeapon(){
		// 当前激活的武器
		activeWeapon = MonoSingleton<LocalUserProfileManager>.inst.GetString( localProfileKey, freeWeapon );
		// 判断当前武器是不是合法。
		if( 0 >= GetAmountLeft(activeWeapon) ){
			SwitchWeapon( freeWeapon );
		}
	}


	/// <summary>
	/// Does not check ammo; it only stores the name, persists it and fires the subclass broadcast.
	/// </summary>
	public void SwitchWeapon( string weaponName ){
		activeWeapon = weaponName;
		MonoSingleton<LocalUserProfileManager>.inst.SetString(localProfileKey, activeWeapon);

		BroadcastMsgAfterSwitch(weaponName);
	}
	public string GetActiveWeapon(){
		string result = activeWeapon;
		if(IsInTutorial ())
		{
			result = GetActiveWeaponInTutorial();
		}
		return result;
	}
	/// <summary>
	/// Unlike GetActiveWeapon, this subtracts this session's consumption: 5 left with 5 consumed
	/// gives 0, so the free weapon is returned.
	/// </summary>
	public string GetActiveWeaponTrim(){
		string result = activeWeapon;
		if(IsInTutorial ())
		{
			result = GetActiveWeaponInTutorial();
		}else {
			// 检查本次剩余子弹数量，返回对应的结果.
			int cnt = GetAmountLeftWithConsume( result );
			// 没有子弹
			if( 0 >= cnt ){
				result = GetFreeWeapon();
			}
		}
		return result;
	}
	public string GetFreeWeapon(){
		return freeWeapon;
	}
	/// <summary>
	/// In the tutorial each category uses a fixed weapon name; other types keep the active weapon.
	/// </summary>
	public string GetActiveWeaponInTutorial(){
		string result = activeWeapon;
		switch(weaponType){
		case WeaponType.Cannon:
				result = "CGUN";
			break;
		case WeaponType.Missile:
				result = "HVWM";
			break;
		case WeaponType.MissileGr:
				result = "MG3";
			break;
		}
		return result;
	}
	#endregion



	#region 子弹数修改, 包含 修改, 剩余, 消耗后剩余
	public void AddWeaponLeftAmount( string weaponName, int amount ){
		// Negative amounts are clamped to zero, so this can only raise the count.
		if(amount < 0){
			amount = 0;
		}
		int curAmount = GetAmountLeft ( weaponName );
		weaponAmountLeft[weaponName] = curAmount + amount;

		BroadcastMsgAfterAmountUpdate();
	}


	public void ReduceWeaponLeftAmount( string weaponName, int amount ){
		// Positive amounts are clamped to zero, so only a negative argument lowers the count: -3
		// applied to 10 stores 7.
		if(amount > 0){
			amount = 0;
		}
		int curAmount = GetAmountLeft ( weaponName );
		weaponAmountLeft[weaponName] =  curAmount + amount;

		BroadcastMsgAfterAmountUpdate();
	}

	// 消耗子弹
	public void ConsumeWeapon( string weaponName, int cnt ){
		if( string.IsNullOrEmpty( weaponName ) ){
			return;
		}
		if(cnt < 0){
			cnt = 0;
		}
		if( IsInTutorial () ){
			cnt = 0;
		}
		consumeWeaponAmount[weaponName] = GetConsumeWeaponAmount(weaponName) + cnt;
	}
	// 获得消耗子弹
	public Dictionary<string, int> GetConsumeWeaponExceptFree()
	{
		// The free weapon is removed from the live dictionary itself, and the tutorial empties it;
		// callers receive that same object, not a copy.
		consumeWeaponAmount.Remove (freeWeapon);
		if(IsInTutorial ())
		{
			consumeWeaponAmount.Clear();
		}
		return consumeWeaponAmount;
	}

	// 获得剩下的子弹数
	public int GetAmountLeftWithConsume( string _weaponName ){
		int amountLeft = GetAmountLeft( _weaponName );
		int consumeAmount = GetConsumeWeaponAmount( _weaponName );
		return amountLeft - consumeAmount;
	}
	// 使用各种情况处理后， 获得某类武器的子弹剩余数量，
	// 防止得到负值。
	public int GetAmountLeft( string _weaponName ){
		int result = 0;
		if(_weaponName == freeWeapon){
			result = int.MaxValue;
		}else if(weaponAmountLeft.ContainsKey( _weaponName )){
			result = weaponAmountLeft[_weaponName];	
		}
		if(result < 0){
			result = 0;
		}
		// 教学中默认有无数子弹可用。
		if(IsInTutorial()){
			result = int.MaxValue;
		}
		return result;
	}

	// Get用来提供其他函数, 
	private int GetConsumeWeaponAmount(string weaponName){
		int result = 0;
		if(!consumeWeaponAmount.TryGetValue(weaponName, out result))
		{
			result = 0; 
		}
		if(IsInTutorial ())
		{
			result = 0;
		}
		return result;
	}
	#endregion

	#region 工具
	private bool IsInTutorial()
	{
		
		return MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.TUTORIAL;
	}
	#endregion
}
public class CannonRecordMgr : BaseWeanponRecordMgr{
	
	private static CannonRecordMgr _inst = null;
	/// <summary>
	/// Lazy lookup: reuses a component already in the scene, otherwise creates a GameObject;
	/// InitData runs only in that created path.
	/// </summary>
	public static CannonRecordMgr Inst{
		get{
			if(_inst == null){
				_inst = GameObject.FindObjectOfType(typeof(CannonRecordMgr)) as CannonRecordMgr;
				if(_inst == null){
					GameObject go = new GameObject("CannonRecordMgr");
					_inst = go.AddComponent<CannonRecordMgr>();
					_inst.InitData ();
				}
			}
			return _inst;
		}
	}
	public static bool Exist(){
		return _inst != null;
	}
	/// <summary>
	/// The first instance is kept and survives scene loads; any later duplicate destroys its own
	/// GameObject.
	/// </summary>
	void Awake(){
		if(_inst != null && _inst != this){
			GameObject.Destroy(gameObject);
			return;
		}
		_inst = this;
		DontDestroyOnLoad(gameObject);
	}
	protected  override void InitData (){
		weaponType = WeaponType.Cannon;
		// 默认子弹初始化。
		activeWeapon = DataMgrSingleton<WeaponAttrMgr>.Inst.FreeCannon;
		freeWeapon = DataMgrSingleton<WeaponAttrMgr>.Inst.FreeCannon;
		// Profile key under which the selected cannon is saved and read back.
		localProfileKey = "Cannon";
	}

	
	protected override void RequestPurchase( string weaponName, int waresID)
	{
		MonoSingleton<Client>.inst.Request( "PurchaseCannonAmt", new object[]{weaponName, waresID} );
	}

	protected override void BroadcastMsgAfterSwitch (string weaponName)
	{
		Messenger.Broadcast("SwitchActiveWeapon");
	}

	protected override void BroadcastMsgAfterAmountUpdate ()
	{
		Messenger.Broadcast("CannonLeftAmountUpdate");
	}
}
/// <summary>
/// Same singleton pattern for the MissileGr category, with its own free weapon, profile key and
/// server request name.
/// </summary>
public class MissileGrRecordMgr : BaseWeanponRecordMgr{
	
	private static MissileGrRecordMgr _inst = null;
	public static MissileGrRecordMgr Inst{
		get{
			if(_inst == null){
				_inst = GameObject.FindObjectOfType(typeof(MissileGrRecordMgr)) as MissileGrRecordMgr;
				if(_inst == null){
					GameObject go = new GameObject("MissileGrRecordMgr");
					_inst = go.AddComponent<MissileGrRecordMgr>();
					_inst.InitData ();
				}
			}
			return _inst;
		}
	}
	public static bool Exist(){
		return _inst != null;
	}
	
	void Awake(){
		if(_inst != null && _inst != this){
			GameObject.Destroy(gameObject);
			return;
		}
		_inst = this;
		DontDestroyOnLoad(gameObject);
	}
	protected  override void InitData (){
		weaponType = WeaponType.MissileGr;
		// 默认子弹初始化。
		activeWeapon = DataMgrSingleton<WeaponAttrMgr>.Inst.FreeMissileGr;
		freeWeapon = DataMgrSingleton<WeaponAttrMgr>.Inst.FreeMissileGr;
		//不能用常量
		localProfileKey = "MissileGr";
	}
	
	protected override void RequestPurchase( string weaponName, int waresID)
	{
		MonoSingleton<Client>.inst.Request( "PurchaseMissileGr", new object[]{weaponName, waresID} );
	}

	protected override void BroadcastMsgAfterSwitch (string weaponName)
	{
		Messenger.Broadcast("SwitchActiveWeapon");
		// Besides the shared switch message, the menu is also told which missile was chosen.
		Messenger<string>.Broadcast("SwitchMissileInMenu", weaponName);
	}
	
	protected override void BroadcastMsgAfterAmountUpdate ()
	{
		Messenger.Broadcast("MissileGrLeftAmountUpdate");
	}
}
