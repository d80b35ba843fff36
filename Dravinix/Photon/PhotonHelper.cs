/*
 * Builds player and group property dictionaries and hands them to the Photon client to start
 * offline rooms, create or auto-match groups, join existing groups, or subscribe to the group
 * list. Each online entry point reads the server address and port from PhotonParams.GetParams and
 * builds player data through GetPlayerProperties, which calls SetMatchFactor to add the rating
 * fields. The online methods disable page input before the async call and re-enable it in a
 * continuation on the caller's synchronization context, so they must be called from the thread
 * that owns that context.
 */
using ExitGames.Client.Photon;
using GameFramework;
using Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using System.Linq;
using static System.Text.RegularExpressions.Regex;
using ObscuredTypes;
using ServerInt = System.Int32;
using static Photon.PhotonParams;
using LitJson;
using static Dravinix.GameFuncMgr;

namespace Photon
{
    using Dravinix;
    /// <summary>
    /// provide reusable Photon connect step
    /// </summary>
    public static class PhotonHelper
    {
        /// <summary>
        /// Raw player-property key for the season VS point, written by GetPlayerProperties next to
        /// the named PlayerPropertiesKey entries.
        /// </summary>
        private const byte SeasonVsPointKey = 118;

        /// <summary>
        /// Starts a one-player local room and returns nothing; the whole match setup travels inside
        /// the room's custom properties, with no server group involved.
        /// </summary>
        public static void OfflineMode(GameMode gameMode, TerrainName? terrainName = null, Dictionary<byte, object> groupProperties = null)
        {
            // The reachability check applies even though play is offline, so without a connection
            // the disconnect page is shown and no room is made.
            if (!Utility.InternetReachabe)
            {
                VelviVo.PageHepler.ShowDisconnectPage();
                return;
            }

            if (PhotonNetwork.connected)
            {
                PhotonNetwork.Disconnect();
            }

            // Tutorial runs are never recorded as the last entered mode; every other mode
            // overwrites the stored value.
            if (gameMode != GameMode.TUTORIAL)
            {
                MonoSingletonAC<TempData>.Inst.Put("LastEnterMode", gameMode.ToString());
            }

            // A caller-supplied dictionary is modified in place: its GameMode and Terrain entries
            // are overwritten below.
            if (groupProperties == null)
            {
                groupProperties = new Dictionary<byte, object>();
            }

            groupProperties[GroupPropertiesKey.GameMode] = (int)gameMode;
            if (terrainName == null)
            {
                terrainName = Utils.GenerateRandomTerrain(gameMode);
            }

            var playProperties = GetPlayerProperties(gameMode);

            // terrainName is never null here because of the fill above, so the cast of the
            // nullable to byte does not throw.
            groupProperties[GroupPropertiesKey.Terrain] = (byte)terrainName;

            // Key 0 holds an array with exactly one player dictionary, matching MaxPlayers = 1;
            // key 1 holds the group properties.
            var offlineData = new Dictionary<byte, object>
            {
                [0] = new Dictionary<byte, object>[]{ playProperties},
                [1] = groupProperties,
            };
            
            MonoSingletonAC<GameRoomMgr>.Inst.Rematch();

            // Offline mode is switched on before CreateRoom so the room is created locally instead
            // of being requested from a server; a null room name lets Photon pick one.
            PhotonNetwork.offlineMode = true;

            PhotonNetwork.CreateRoom(null, new RoomOptions()
            {
                MaxPlayers = 1,
                CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() 
                { { "OfflineData",offlineData } },
            }, new TypedLobby());

        }

        #region AutoMatch

        /// <summary>
        /// Auto-match entry that picks the mode from the saved profile, applies fallbacks, and
        /// always passes playEntry 2 and autoStart false to the full overload.
        /// </summary>
        public static Task<GroupResult> GroupAutoMatch()
        {

            // With no saved selection the mode defaults to free flight.
            var modeValue = ProfileMgr.LocalUserProfile.GetInt(ProfilePropertiesKey.LastSelectTeamMode, (int)GameMode.PHOTON_FREE_FLIGHT);


            var gameMode = (GameMode)modeValue;
            // The reputation check wins over the unlock check: a player who cannot battle always
            // gets free flight, while a player whose saved mode is locked gets 2v2 instead.
            if (!ProfileMgr.ReputationProfile.CanBattle())
            {
                gameMode = GameMode.PHOTON_FREE_FLIGHT;
            }
            else if (!GameFuncMgr.IsGameModeUnlocked(gameMode, out _))
            {
                gameMode = GameMode.PHOTON_VER_2V2;
            }


            TerrainName? terrainName = null;
            int gameTime = 0;
            if (gameMode == GameMode.PHOTON_FREE_FLIGHT)
            {
                try
                {
                    // Only free flight reuses the saved game time and terrain. The fallback
                    // arguments are evaluated before GetInt runs, so config lookup and random
                    // terrain happen even when a saved value exists. If anything throws, the
                    // exception is logged and gameTime stays 0 and terrainName may stay null,
                    // which the overload then replaces with the configured time and a random
                    // terrain.
                    gameTime = ProfileMgr.LocalUserProfile.GetInt(ProfilePropertiesKey.LastSelectGameTime, CfgDataCollection.GetGameModeTimeCfgData(true).GetGameTime(gameMode));
                    terrainName = (TerrainName?)ProfileMgr.LocalUserProfile.GetInt(ProfilePropertiesKey.LastSelectTerrain, (byte)Utils.GenerateRandomTerrain(gameMode));

                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return GroupAutoMatch(gameMode,2, terrainName, gameTime);
        }

        /// <summary>
        /// Reference api: Connect To Photon And Create/Get Group And Start Match Async
        /// </summary>
        /// <param name="terrainName">
        /// input null,server will get a random map for you;
        /// input a invalid value,server will create group failed.
        /// </param>
        public static Task<GroupResult> GroupAutoMatch(GameMode gameMode, int playEntry = 0, TerrainName? terrainName = null, int gameTime = 0, bool autoStart = false)
        {
            // Offline modes are rejected with an exception instead of a faulted task.
            if (!GameModeHelper.IsOnlineMode(gameMode))
            {
                throw new Exception($"{gameMode} Not Support");
            }

            // Only the auto-start path records the last entered mode.
            if(autoStart)
            MonoSingletonAC<TempData>.Inst.Put("LastEnterMode", gameMode.ToString());

            // A fresh 32-hex-digit id without hyphens is made for every call, so two calls never
            // share a schedule id.
            var scheduleUuid = System.Guid.NewGuid().ToString("N");

            var photonParams = PhotonParams.GetParams();
            // Two player limits are used: this count is cast to byte and sent to the client call,
            // while the MaxPlayer group property holds the separate query limit.
            var maxPlayer = GameModeHelper.GetGroupMaxPlayerCount(gameMode);

            if (terrainName == null)
            {
                terrainName = Utils.GenerateRandomTerrain(gameMode);
            }

            // GameTime falls back to the configured time when the caller passes 0. StartType is an
            // integer draw from Random.Range with an exclusive upper bound, so it is 5, 6 or 7.
            var groupProperties = new Dictionary<byte, object>
            {
                [GroupPropertiesKey.MatchClientHash] = photonParams.MatchVersion,
                [GroupPropertiesKey.Mode] = (int)gameMode,
                [GroupPropertiesKey.MaxPlayer] = GameModeHelper.GetGroupQueryLimit(gameMode),
                [GroupPropertiesKey.StartType] = UnityEngine.Random.Range(5, 8),
                [GroupPropertiesKey.IsOpen] = false,
                [GroupPropertiesKey.GameMode] = (int)gameMode,
                [GroupPropertiesKey.GameTime] = gameTime == 0 ? CfgDataCollection.GetGameModeTimeCfgData(true).GetGameTime(gameMode) : gameTime,
                [GroupPropertiesKey.GameOverTime] = CfgDataCollection.GetGameModeTimeCfgData(true).GetGameOverTime(gameMode),
                [GroupPropertiesKey.Terrain] = (byte)terrainName,
            };

            // The match query always requires the same match version. PVP modes widen the mode
            // filter to also accept C1 = 9, while other modes accept only their own mode value.
            if (GameModeHelper.IsPVPMode(gameMode))
            {
                groupProperties[GroupPropertiesKey.MatchSql] = $"C0 = {photonParams.MatchVersion} AND (C1 = {(int)gameMode} OR C1 = 9)";
            }
            else
            {
                groupProperties[GroupPropertiesKey.MatchSql] = $"C0 = {photonParams.MatchVersion} AND C1 = {(int)gameMode}";
            }

            var playProperties = GetPlayerProperties(gameMode, playEntry, autoStart);

            // With autoStart the client creates the group and starts matching in one call;
            // otherwise it only creates the group.
            if (autoStart)
            {
                VelviVo.PageHepler.InputEnabled = false;
                return PhotonClient.ConnectToPhotonAndCreateGroupAndStartMatchAsync(photonParams.BestServerAddress, photonParams.Port, scheduleUuid, (byte)maxPlayer, groupProperties, playProperties)
               .ContinueWith(t =>
               {
                   // Input is re-enabled before t.Result is read, so it comes back even when the
                   // task faulted. In that case reading Result throws inside the continuation, and
                   // the unwrapped task faults with that exception.
                   VelviVo.PageHepler.InputEnabled = true;
                   return Task.FromResult(t.Result);
               }, TaskScheduler.FromCurrentSynchronizationContext()
               ).Unwrap();
            }

            VelviVo.PageHepler.InputEnabled = false;
            return PhotonClient.ConnectToPhotonAndCreateGroupAsync(photonParams.BestServerAddress, photonParams.Port, scheduleUuid, (byte)maxPlayer, groupProperties, playProperties)
                .ContinueWith(t =>
                {
                    VelviVo.PageHepler.InputEnabled = true;
                    return Task.FromResult(t.Result);
                }, TaskScheduler.FromCurrentSynchronizationContext()
                ).Unwrap();

        }

        /// <summary>
        /// Quick match always uses the create-and-start-match path with a four-player count and no
        /// terrain or time properties.
        /// </summary>
        public static Task<GroupResult> GroupQuikMatch()
        {
            var scheduleUuid = System.Guid.NewGuid().ToString("N");

            var photonParams = PhotonParams.GetParams();
            var maxPlayer = 4;
            var gameMode = GameMode.PHOTON_VER_QuickMatch;


            // Mode is set to the 2v2 value while GameMode carries the quick-match value, so the
            // two keys differ on purpose in what they describe.
            var groupProperties = new Dictionary<byte, object>
            {
                [GroupPropertiesKey.MatchClientHash] = photonParams.MatchVersion,
                [GroupPropertiesKey.Mode] = (int)GameMode.PHOTON_VER_2V2,
                [GroupPropertiesKey.IsOpen] = false,
                [GroupPropertiesKey.MatchSendInfo] = true,
                [GroupPropertiesKey.GameMode] = (int)gameMode,
            };




            // playEntry is 1, and autoStart keeps the GetPlayerProperties default of true.
            var playProperties = GetPlayerProperties(GameMode.PHOTON_VER_QuickMatch,1);


            VelviVo.PageHepler.InputEnabled = false;
            return PhotonClient.ConnectToPhotonAndCreateGroupAndStartMatchAsync(photonParams.BestServerAddress, photonParams.Port, scheduleUuid, (byte)maxPlayer, groupProperties, playProperties)
           .ContinueWith(t =>
           {
               VelviVo.PageHepler.InputEnabled = true;
               return Task.FromResult(t.Result);
           }, TaskScheduler.FromCurrentSynchronizationContext()
           ).Unwrap();


        }
        #endregion



        /// <summary>
        /// Fire-and-forget: nothing is returned, so callers cannot await the subscription or see a
        /// connection failure.
        /// </summary>
        public static void SubscribeGroupList()
        {
            var photonParams = PhotonParams.GetParams();
            // Connect To Photon Async
            PhotonClient.ConnectToPhotonAsync(photonParams.BestServerAddress, photonParams.Port)
           .ContinueWith(t =>
           {
               // Subscription happens only when the connect task reports true; a faulted connect
               // throws here inside a continuation task that no caller observes.
               if (t.Result)
               {
                   PhotonPlugin.SubscribeGroupList(true);
               }
           }, TaskScheduler.FromCurrentSynchronizationContext()
           );
        }


        /// <summary>
        /// Reference api: Connect To Photon Async And Join Group Async
        /// </summary>
        public static Task<GroupResult> JoinGroupMatch(string groupId, GameMode gameMode, int position = -1, int[] alternativePositions = null)
        {

            var photonParams = PhotonParams.GetParams();
            var playProperties = GetPlayerProperties(gameMode);
            if (position != -1)
            {
                playProperties[PlayerPropertiesKey.Pos] = position;
            }

            if (alternativePositions != null)
            {
                playProperties[PlayerPropertiesKey.AlternativePos] = alternativePositions;
            }

            VelviVo.PageHepler.InputEnabled = false;
            return PhotonClient.ConnectToPhotonAndJoinGroupAsync(photonParams.BestServerAddress, photonParams.Port, groupId, playProperties)
            .ContinueWith(t =>
           {
               VelviVo.PageHepler.InputEnabled = true;
               return Task.FromResult(t.Result);
           }, TaskScheduler.FromCurrentSynchronizationContext()
           ).Unwrap();
        }


        /// <summary>
        /// Same as the overload above, but connects to the given address instead of the best server
        /// address; the port still comes from PhotonParams.
        /// </summary>
        public static Task<GroupResult> JoinGroupMatch(string address, string groupId, GameMode gameMode, int position = -1, int[] alternativePositions = null)
        {

            var photonParams = PhotonParams.GetParams();
            var playProperties = GetPlayerProperties(gameMode);
            if (position != -1)
            {
                playProperties[PlayerPropertiesKey.Pos] = position;
            }

            if (alternativePositions != null)
            {
                playProperties[PlayerPropertiesKey.AlternativePos] = alternativePositions;
            }

            VelviVo.PageHepler.InputEnabled = false;
            return PhotonClient.ConnectToPhotonAndJoinGroupAsync(address, photonParams.Port, groupId, playProperties)
            .ContinueWith(t =>
           {
               VelviVo.PageHepler.InputEnabled = true;
               return Task.FromResult(t.Result);
           }, TaskScheduler.FromCurrentSynchronizationContext()
           ).Unwrap();
        }


        /// <summary>
        /// Collects the local profile into the player dictionary sent to the server; every online
        /// path and OfflineMode build their player data here.
        /// </summary>
        private static Dictionary<byte, object> GetPlayerProperties(GameMode gameMode, int playEntry = 0, bool autoStart = true)
        {
            var planeIdList = VelviVo.SelectPlaneManager.GetPlaneList(gameMode);
            var planeCoatIdList = new List<ServerInt>();
            // Coat ids are added in plane order, so index i of PlaneCoat belongs to index i of
            // Planes.
            foreach (var planeId in planeIdList)
            {
                planeCoatIdList.Add(ProfileMgr.CoatProfile.GetActiveCoat(planeId));
            }
            var activeMissileId = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.Missile);

            var activeMissileGrId = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.MissileGr);
            var activeCannonId = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.Cannon);
            var activeDecoyId = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.Decoy);
            // Fixed order missile, ground missile, cannon, decoy; this list limits which weapon
            // entries WeaponProfile.PruneJsonContent keeps.
            var activeWeaponIdList = new List<int>() { activeMissileId, activeMissileGrId, activeCannonId, activeDecoyId };
            // Most of the dictionary is filled from user and team profile singletons that are read
            // at call time.
            var playProperties = new Dictionary<byte, object>
            {
                [PlayerPropertiesKey.UserId] = Identifys.UserId,
                [PlayerPropertiesKey.UserUid] = Singleton<UserProfile>.Inst.id,
                [PlayerPropertiesKey.UserName] = Singleton<UserProfile>.Inst.UserAlias,
                [PlayerPropertiesKey.UserAvatar] = Singleton<UserProfile>.Inst.UserAvatar,
                [PlayerPropertiesKey.PlayerLevel] = Singleton<UserProfile>.Inst.Level,
                [SeasonVsPointKey] = (int)ProfileMgr.SeasonProfile.SeasonVSPoint,
                [PlayerPropertiesKey.Planes] = planeIdList.ToArray(),
                [PlayerPropertiesKey.PlaneCoat] = planeCoatIdList.ToArray(),
                [PlayerPropertiesKey.UserTeamUid] = ProfileMgr.TeamProfile.id,
                [PlayerPropertiesKey.TeamAvatar] = ProfileMgr.TeamProfile.TeamAvatar,
                [PlayerPropertiesKey.PlayerTag]= Singleton<UserProfile>.Inst.PlayerTag,
                [PlayerPropertiesKey.SelectCoatId] = activeMissileId,
                [PlayerPropertiesKey.SelectGrCoatId] = activeMissileGrId,
                [PlayerPropertiesKey.SelectCannonCoatId] = activeCannonId,
                [PlayerPropertiesKey.SelectDecoyCoatId] = activeDecoyId,
                [PlayerPropertiesKey.TechnologyInfoList] = ProfileMgr.TechnologyProfile.PruneJsonContent(planeIdList),
                [PlayerPropertiesKey.EquipmentInfoList] = ProfileMgr.EquipmentProfile.PruneJsonContent(planeIdList),
                [PlayerPropertiesKey.WeaponInfoList] = ProfileMgr.WeaponProfile.PruneJsonContent(activeWeaponIdList),
                [PlayerPropertiesKey.PremiumOptions] = ProfileMgr.PremiumProfile.Snapshot.ToJson(),

                [PlayerPropertiesKey.Hosts] = ServerConfig.Url.Replace("index","Photon"),

                [PlayerPropertiesKey.Region] = GameConfig.Region.ToString(),
                [PlayerPropertiesKey.Platform] = GameConfig.Platform.ToString(),
                [PlayerPropertiesKey.Channel] = GameConfig.ChannelId,
                [PlayerPropertiesKey.Udid] = Singleton<UserProfile>.Inst.id,

                [PlayerPropertiesKey.ClientVersion] = GameConfig.Version,
                [PlayerPropertiesKey.GameMode] = (int)gameMode,
                [PlayerPropertiesKey.AutoStart] = autoStart,
                [PlayerPropertiesKey.PlayEntry] = playEntry,
                

            };
            // SubVersion is present only when AppSettings.About is set; Add cannot collide because
            // the initializer does not set this key.
            if (AppSettings.About != null)
            {
                playProperties.Add(PlayerPropertiesKey.SubVersion, AppSettings.About.VersionCode);
            }

            // Must run after the initializer and only once per dictionary, because SetMatchFactor
            // uses Add for the rating keys.
            SetMatchFactor(playProperties, planeIdList, gameMode);
            // UserTeamUid and TeamAvatar are already set above; for team members they are written
            // again and TeamName is added, so only team members carry TeamName.
            if (Singleton<UserProfile>.Inst.InTeam)
            {
                playProperties[PlayerPropertiesKey.UserTeamUid] = ProfileMgr.TeamProfile.id;
                playProperties[PlayerPropertiesKey.TeamName] = ProfileMgr.TeamProfile.TeamName;
                playProperties[PlayerPropertiesKey.TeamAvatar] = ProfileMgr.TeamProfile.TeamAvatar;
            }

            return playProperties;
        }

        /// <summary>
        /// Always adds both VsPoint and Vs2v2Point with Add, so it throws ArgumentException if
        /// either key is already in the dictionary.
        /// </summary>
        public static void SetMatchFactor(Dictionary<byte, object> playerProperties, List<ServerInt> planeIds, GameMode gameMode)
        {
            if (gameMode != GameMode.PHOTON_VER_QuickMatch)
            {
                var matchFactor = MatchFactorCalc.GetMatchFactor(planeIds, (ServerInt)ProfileMgr.SeasonProfile.SeasonVSPoint, gameMode);
                // Both 1v1 modes put the factor in VsPoint and zero in Vs2v2Point; every other
                // non-quick mode does the reverse. For example, a factor of 1200 in a 2v2 mode
                // gives VsPoint 0f and Vs2v2Point 1200f.
                if (gameMode == GameMode.PHOTON_VER_1V1|| gameMode == GameMode.PHOTON_PRACTICE_1V1)
                {
                    playerProperties.Add(PlayerPropertiesKey.VsPoint, (float)matchFactor);
                    playerProperties.Add(PlayerPropertiesKey.Vs2v2Point, 0.0f);
                }
                else
                {
                    playerProperties.Add(PlayerPropertiesKey.VsPoint, 0.0f);
                    playerProperties.Add(PlayerPropertiesKey.Vs2v2Point, (float)matchFactor);
                }
            }
            else
            {
                // Quick match can land in either bracket, so both factors are computed from the
                // same planes and season point, one with the 1v1 mode and one with the 2v2 mode.
                var matchFactor1v1 = MatchFactorCalc.GetMatchFactor(planeIds, (ServerInt)ProfileMgr.SeasonProfile.SeasonVSPoint, GameMode.PHOTON_VER_1V1);
                var matchFactor2v2 = MatchFactorCalc.GetMatchFactor(planeIds, (ServerInt)ProfileMgr.SeasonProfile.SeasonVSPoint, GameMode.PHOTON_VER_2V2);
                playerProperties.Add(PlayerPropertiesKey.VsPoint, (float)matchFactor1v1);
                playerProperties.Add(PlayerPropertiesKey.Vs2v2Point, (float)matchFactor2v2);
            }


        }
    }



}
