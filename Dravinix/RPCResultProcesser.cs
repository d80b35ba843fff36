/*
 * Applies every RPC result to client state. It resets the server time, copies named fields onto
 * the UserProfile singleton by reflection, and passes the result to the team, friend, gift, season
 * and messaging loaders. It then broadcasts UserProfileUpdated. Imports run even for failed
 * results, and error codes are handled only after the broadcast. Profile properties are gathered
 * once in the static constructor and sorted so that some are set before others.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;

public static partial class RPCResultProcesser
{
    /// <summary>
    /// userProfile导入优先级
    /// id 最先
    /// Zone 其次
    /// </summary>
    private static Dictionary<string, int> ProfilePropertyImportOrderWeight = new Dictionary<string, int>()
    {
        {"id",int.MaxValue},
        {"Zone",1000},
        {"PushPlane",-1 },
        {"Achievements",-900 },
        {"LuaDebug",-1000 },
    };

    private static readonly List<PropertyInfo> ProfilePropertyInfos;

	/// <summary>
	/// Sorts by weight, highest first, with unlisted names counting as 0. The order is id
	/// (int.MaxValue), then Zone (1000), then unlisted properties, then PushPlane (-1) and
	/// Achievements (-900), with LuaDebug (-1000) last. CompareTo is used instead of subtraction,
	/// so int.MaxValue cannot overflow. List.Sort is unstable, so properties with equal weight keep
	/// no fixed relative order.
	/// </summary>
	static RPCResultProcesser()
	{
		ProfilePropertyInfos = new List<PropertyInfo>();
		// Reading Inst here means the UserProfile singleton is reached the first time any member
		// of this class is used.
		var pis = Singleton<UserProfile>.Inst.GetType().GetProperties();
		foreach (var item in pis)
		{
			ProfilePropertyInfos.Add(item);
		}
		ProfilePropertyInfos.Sort((x, y) =>
		{
			int wx = 0;
			int wy = 0;
			ProfilePropertyImportOrderWeight.TryGetValue(x.Name, out wx);
			ProfilePropertyImportOrderWeight.TryGetValue(y.Name, out wy);
			return wy.CompareTo(wx);
		});
	}

    private static void ProcessError(JsonRPCParam rpcParam, JsonRPCResult result)
    {
		if (!result.Success)
		{
			// Code -1 shows a dialog whose Ok button quits the application.
			if (result.Code == -1)//服务器错误
			{
				VelviVo.ConfirmPage.Show("Error", "ServerError", "Ok", Application.Quit, false, false, null);
            }
			else if (result.Code == -50111) //加入队伍失败，队伍找不到
			{
				MonoSingleton<TipsMar>.Inst.Create("JoinTeamFailed_3", TipsType.Warning);
			}
			else if (result.Code == -50117) // 已经离开队伍
			{
				// The codes -50117, -50003, -50005 and -50114 return without showing or logging
				// anything.
				return;
			}
			else if (result.Code == -50003) //用户登陆失败，不在黑名单，签名错误
			{
				return;
			}
			else if (result.Code == -50005) //重复登陆
			{
				return;
			}
			else if (result.Code == -50114) //不在队伍
			{
				return;
			}
			else
			{
				// Any other failure code is only logged together with its message.
				Debug.LogError(result.Code + " : " + result.ErrorMsg);
			}
		}
    }

	public static void Process(JsonRPCParam rpcParam, JsonRPCResult result)
	{
        // The imports run even when Success is false, so any fields a failed result carries still
        // reach the profile and managers.
        ImportServerTime(result);

        ImportUserData(result);

        ImportGameData(result);

        // DONT_REQUIRE_LISTENER lets the broadcast go out with no subscribers. It fires on every
        // result, before any error dialog or tip is shown.
        Messenger.Broadcast("UserProfileUpdated", MessengerMode.DONT_REQUIRE_LISTENER);

        if (!result.Success)
        {
            ProcessError(rpcParam, result);
        }
    }

    private static void ImportServerTime(JsonRPCResult result)
    {
        if (result.ContainsKey("ServerTime"))
        {
            MonoSingleton<TimeManager>.Inst.ResetServerTime
                (
                    Convert.ToDouble(result["ServerTime"])
                );
        }
    }

    /// <summary>
    /// Sets each UserProfile property that the result names, in the import order above.
    /// </summary>
    private static void ImportUserData(JsonRPCResult result)
    {
        foreach (var pi in ProfilePropertyInfos)
        {
            if (result.ContainsKey(pi.Name))
            {
                // Utils.ReadType converts each value to the property's declared type before it is
                // set on the same instance whose type supplied the list.
                pi.SetValue(Singleton<UserProfile>.Inst, Utils.ReadType(result[pi.Name], pi.PropertyType), null);
            }
        }
    }

    private static void ImportGameData(JsonRPCResult result)
    {
		// Each loader receives the whole result, so this runs on every RPC reply no matter which
		// fields it holds.
		AV.UpdateAVSetting(result);
		Dravinix.ProfileMgr.TeamProfile.LoadProfile(result);
		Dravinix.ProfileMgr.FriendSysProfile.LoadProfile(result);
		Dravinix.ProfileMgr.GifeMsgProfile.LoadProfile(result);
		Dravinix.ProfileMgr.SeasonProfile.LoadSeasonTime(result);
		MessageHandler.UpdateSetting(result);
    }
}
