/*
 * Declares interfaces and gesture delegates that separate game systems from their implementations:
 * AI states, energy, flight config, input, speed effects, social login, in-app purchasing and
 * purchase records. No logic runs here; callers hold an implementation and reach it through these
 * members. The UnityEngine usings supply GameObject and Vector2 for the signatures.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The entity is passed to enter, execute and exit on every call, so one state object can serve
/// several entities as long as it keeps no per-entity fields.
/// </summary>
public interface State
{
    void AIEnter (AIEntity entity);
    bool AIExcute (AIEntity entity);
    void AIExit (AIEntity entity);
}

public interface IEnergyProvider
{
    void Init (GameObject player);
    bool ReduceEnergy ();
}

public interface IFlyCfgDataProvider
{
    string GetFlyParams ();
    string GetHorizRollArgs ();
    string GetFlipFlopArgs ();
    string GetClimboutArgs ();
    string GetLua_FlyArgsSetter ();
}

/// <summary>
/// The player GameObject arrives only through Init, so an implementation has to keep it between
/// calls to DoUpdate and GetInput.
/// </summary>
public interface IInputSystem
{
    void Init (GameObject player);
    void DoUpdate ();
    Vector2 GetInput ();
    void SetParams (float sensitivity, Vector2 maxAcceleration, int inputSmoothCacheCnt);
    void SetNeutralVector ();
    Vector2 GetMaxAcceleration ();
    void Reset ();
}

public interface ISpeedingEffect
{
    void StartSpeedUpEffect ();
    void StopSpeedUpEffect ();
    void UpdateSpeed (PowerState powerState, float speed);
}

public interface ISocial
{
    void Authenticate (System.Action<bool, string> callback);
    void Logout ();
    bool Authed ();
    string GetUserId ();
    void LoadFriends (System.Action<bool, System.Collections.Generic.List<string>> callback);
    void ShowAchievement ();
    void ReportAchievement (string achievementId, float percent = 100f);
}

public interface IIAP
{
    bool BillingSupported ();
    void PurchaseProduct (string productIdentifier, int quantity);
    void RequestProductData (System.Collections.Generic.List<string> productIds);
    void FinishPurchase ();
}

/// <summary>
/// Extends Dravinix.IJsonProfile, so an implementation must also provide that interface's members.
/// </summary>
public interface IIAPRecordProfile : Dravinix.IJsonProfile
{
    bool HasDiamondFirstPurchaseReward (string primaryKey);
    bool MonthlyCardPurchased ();
    bool CanReceiveMonthlyCard ();
    void ReceiveMonthlyCardReward ();
    bool HasNovicePack ();
    bool HasNovicePackReceived (string primaryKey);
    bool CanReceiveDailyOffer ();
    bool HasWeekendOffer ();
    bool CanReceiveWeekendOffer (string primartyKey);
    System.Collections.Generic.List<string> GetActiveWeekendOfferPack ();
    bool CanReceiveHolidayOffer (int festivalId);
    int MonthlyCardRemain ();
    double GetNoviceExpireTime ();
    bool PreOperaDiamondIsFirstPurchase (string productId, int isPurchase = 0);
}

/// <summary>
/// One callback type per gesture, each receiving that gesture's concrete object.
/// </summary>
public delegate void OnDragDelegate (DragGesture gesture);
public delegate void OnLongPressDelegate (LongPressGesture gesture);
public delegate void OnPinchDelegate (PinchGesture gesture);
public delegate void OnPresentSwipeDelegate (PresentSwipeGesture gesture);
public delegate void OnSwipeDelegate (SwipeGesture gesture);
public delegate void OnTapDelegate (TapGesture gesture);
public delegate void OnTwistDelegate (TwistGesture gesture);
