/*
 * Applies profile, avatar, achievement, sharing and reputation requests directly to local
 * singletons instead of a server, and reports success as a bool. Methods that change visible
 * profile data broadcast "UserProfileUpdated" afterwards so listeners can refresh. Calls are
 * independent: none depends on another being called first.
 */
using LeanCloud;
using System;

//仅仅本地测试用。
public class RPCModelClient : MonoSingleton<RPCModelClient>
{
    public bool ChangeAlias(string newName)
    {
        UserProfile.inst.UserAlias = newName;
        DateTime time = TimeManager.inst.Now;
        // The month is zero-padded to two digits, so year Y and month 3 give Y followed by "03",
        // and the stored value is always year then two month digits.
        string year = time.Year + "" + (time.Month < 10 ? "0" + time.Month : time.Month + "");
        UserProfile.inst.LastChangeYearMonth = year;

        Messenger.Broadcast("UserProfileUpdated");
        return true;
    }

    //自动获取的名称，不扣钱。
    public bool ChangeAliasAuto(string newName)
    {
        UserProfile.inst.UserAlias = newName;

        // Unlike ChangeAlias, no year-month is recorded here.
        Messenger.Broadcast("UserProfileUpdated");
        return true;
    }

    public bool ChangeAvatar(string newAvatar)
    {
        int newAvater = 1;
        // Only whole numbers from 1 to OpenAvatarNum pass; with OpenAvatarNum 5, "3" is accepted
        // while "0", "6" or "abc" return false. The original string, not the parsed number, is
        // stored.
        if (int.TryParse(newAvatar, out newAvater) && newAvater > 0 && newAvater <= DataMgrSingleton<GameEtcCfgMgr>.Inst.OpenAvatarNum)
        {
            UserProfile.inst.UserAvatar = newAvatar;
            return true;
        }

        return false;
    }

    public bool PurchaseCannonAmt(string weaponName, int waresID)
    {
        return true;
    }

    public bool PurchaseMissileGr(string weaponName, int waresID)
    {
        return true;
    }

    public bool PurchaseMissileAmt(string weaponName, int waresID)
    {
        return true;
    }

    public bool UpgradeTechnologyNext(string _planeName, int _techID)
    {

        // The Tech achievement unlock runs on every call, whatever plane or tech ID is passed.
        Singleton<AchievementManager>.inst.UnlockAchievement(AchievementUnlockType.Tech);

        return true;
    }

    public bool PurchaseEquipment(string _code)
    {
        EquipmentAttr equipmentAttr = DataMgrSingleton<EquipmentAttrMgr>.Inst.GetEquipmentAttrByCode(_code);
        // An unknown code unlocks nothing but the method still returns true.
        if (equipmentAttr != null)
        {
            switch (equipmentAttr.EType)
            {
                case EquipmentType.airfoil:
                    Singleton<AchievementManager>.inst.UnlockAchievement(AchievementUnlockType.Airfoil);
                    break;
                case EquipmentType.armor:
                    Singleton<AchievementManager>.inst.UnlockAchievement(AchievementUnlockType.Armor);
                    break;
                case EquipmentType.engine:
                    Singleton<AchievementManager>.inst.UnlockAchievement(AchievementUnlockType.Engine);
                    break;
                default:
                    break;
            }
        }

        return true;
    }

    public bool PurchasePremium(int premiumID, int waresID, double purchaseTime)
    {
        return true;
    }

    public bool CompleteTutorialStage(string stage)
    {
        return true;
    }

    public bool ExchangeExt2(string exchangeID, int chunk)
    {
        return true;
    }

    public bool ReceiveAchievmentReward(string achievementId)
    {
        // Diamonds are credited only when the manager accepts the claim, so a rejected claim
        // changes nothing and returns false.
        if (Singleton<AchievementManager>.inst.ReceiveAchievmentReward(achievementId))
        {
            Achievement achievement = DataMgrSingleton<AchievementDataMgr>.Inst.GetAchievement(achievementId);
            UserProfile.inst.Diamond += achievement.reward;
            Singleton<AchievementManager>.inst.ReduceAchievementBadge();
            Messenger.Broadcast("UserProfileUpdated");

            return true;
        }
        return false;
    }

    public bool SharedPlaneSuccess()
    {
        // The SharedPlane flag makes the share reward one-time: once set to 1, later calls return
        // false without adding diamonds.
        if (UserProfile.inst.SharedPlane == 0)
        {
            UserProfile.inst.Diamond += DataMgrSingleton<GameEtcCfgMgr>.Inst.SharePlaneReward;
            UserProfile.inst.SharedPlane = 1;

            Messenger.Broadcast("UserProfileUpdated");

            return true;
        }

        return false;
    }

    public bool UpdateReputation(int subtraction)
    {
        // The argument is added as given, so a negative value lowers reputation.
        Singleton<ReputationManager>.inst.ReputationValue += subtraction;

        return true;
    }

    public override void Release()
    {

    }

}
