/*
 * Static helpers shared across the game: scene transitions that reset session state, a
 * camera-visibility test, string parsing, currency-type checks, a tech-progress ratio built from
 * config and profile data, random terrain and string generation, and the choice of server region.
 * SwitchAccount stores the new user id and then runs LoadToLevel1's teardown before Level1 loads.
 * The methods keep no state of their own; they read and write static state held elsewhere, such as
 * Level3.NextLevel, Identifys.UserId, BattleContext.TerrainName and PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using GameFramework;
using Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

namespace Dravinix
{
    public static class Utils
    {
        /// <summary>
        /// Sets Level3.NextLevel and then loads Level3; SwitchLanguage performs the same two steps.
        /// </summary>
        public static void LoadToHangar()
        {
            Level3.NextLevel = "Level2";
            SceneManager.LoadScene("Level3");
        }

        public static void LoadToLevel1()
        {
            // Teardown runs before the scene loads: log out, clear pending messages (only if the
            // handler already exists), disconnect Photon and resume time.
            AV.Logout();

            if (MonoSingleton<MessageHandler>.Exist())
                MonoSingleton<MessageHandler>.Inst.Clear();

            PhotonNetwork.Disconnect();
            Dravinix.TimeEx.ResumeTime();
            SceneManager.LoadScene("Level1");
        }

        public static void SwitchLanguage()
        {
            Level3.NextLevel = "Level2";
            SceneManager.LoadScene("Level3");
        }

        public static void SwitchAccount(string newUserId = null)
        {
            Identifys.UserId = newUserId;

            LoadToLevel1();
        }


        public static bool IsObjInCameraView(Transform tag, Camera cam)
        {
            if (tag == null || cam == null)
                return false;

            // Viewport x and y run from 0 to 1 across the screen and z is the distance in front of
            // the camera in world units, so (0.5, 0.5, 20) counts as visible with a far plane of
            // 1000, while a negative z means behind the camera; the bounds are strict, so edge
            // points fail.
            Vector3 viewSpace = cam.WorldToViewportPoint(tag.position);

            if (viewSpace.x > 0 && viewSpace.x < 1
                                && viewSpace.y > 0 && viewSpace.y < 1
                                && viewSpace.z > 0 && viewSpace.z < cam.farClipPlane)
                return true;

            return false;
        }

        public static string GetAsciiString(string asciiCode)
        {
            var pattern = "&#";
            var pattern2 = ";";

            var patterLen = pattern.Length;
            var patter2Len = pattern2.Length;

            var idx = 0;

            // Each entity must be "&#" plus exactly five decimal digits plus ";", e.g. "&#00065;"
            // becomes "A"; other lengths break the parse.
            while ((idx = asciiCode.IndexOf(pattern)) > -1)
            {
                var substr = asciiCode.Substring(idx + patterLen, 5);

                // Removes the 2 + 5 + 1 = 8 characters of the entity and inserts the decoded
                // character at the same index; the next search restarts from the beginning of the
                // updated string.
                asciiCode = asciiCode.Remove(idx, patterLen + 5 + patter2Len);

                asciiCode = asciiCode.Insert(idx, ((char) Convert.ToInt32(substr)).ToString());
            }

            return asciiCode;
        }

        public static float PercentStrToFloat(string str)
        {
            // Text without '%' returns 0 without parsing; spaces are stripped only when '%' is
            // present.
            if (str.IndexOf('%') != -1)
            {
                str = str.Replace("%", string.Empty);
                str = str.Replace(" ", string.Empty);
            }
            else
            {
                return 0;
            }

            // float.Parse uses the current culture and throws on non-numeric text; "45 %" becomes
            // "45", then 0.45 after scaling and rounding to two places.
            var val = float.Parse(str);

            val *= 0.01f;

            val = (float) Math.Round(val, 2);

            return val;
        }

        public static string SecondToMinSecFormate(float timer)
        {
            return Dravinix.TimeFormatter.SecondToMinSecFormate(timer);
        }

        #region 统一处理星币飞塔功能

        /// <summary>
        /// 判断一个CostType类型是否为水晶
        /// </summary>
        /// <param name="costType"></param>
        /// <returns></returns>
        public static bool IsCrystal(CostType costType)
        {
            bool result = costType == CostType.powerCrystal
                          || costType == CostType.powerFragment
                          || costType == CostType.powerShard
                          || costType == CostType.darkCrystal;
            return result;
        }

        /// <summary>
        /// 判断一个CostType类型的字符串是否为水晶
        /// </summary>
        /// <param name="costType"></param>
        /// <returns></returns>
        public static bool IsCrystal(string costType)
        {
            // Matches only the exact, case-sensitive member names: "powerCrystal" matches,
            // "PowerCrystal" does not.
            bool result = costType == nameof(CostType.powerCrystal)
                          || costType == nameof(CostType.powerFragment)
                          || costType == nameof(CostType.powerShard)
                          || costType == nameof(CostType.darkCrystal);
            return result;
        }

        #endregion

        /// <summary>
        /// 计算飞机的科技升级百分比
        /// </summary>
        /// <param name="planeId"></param>
        /// <returns></returns>
        public static float CaclTechProgress(int planeId)
        {
            float progress = 0;

            // The result is the sum of current levels over the sum of max levels across the
            // plane's techs: max levels 5 and 10 with current levels 2 and 10 give 12 / 15 = 0.8.
            var techList = CfgDataCollection.GetTechCfgData().GetPlaneTechList(planeId);

            int totalMaxLev = 0;
            int totalCurLev = 0;

            for (int i = 0; i < techList.Count; i++) //科技树遍历
            {
                int maxLev = CfgDataCollection.GetTechLimitCfgData().GetPlaneTechnologyMaxLevel(planeId, techList[i]);
                int curLev = ProfileMgr.TechnologyProfile.GetTechLevel(planeId, techList[i]);

                // A level above its configured max is clamped and logged, so one bad entry cannot
                // push the total past the max.
                if (curLev > maxLev)
                {
                    curLev = maxLev;
                    Debug.LogError("Some thing wrong!!!");
                }

                totalMaxLev += maxLev;
                totalCurLev += curLev;
            }

            Debug.LogWarning("totalCurLev :" + totalCurLev + "   >>> totalMaxLev:" + totalMaxLev);

            // An empty tech list or all-zero max levels give 0 instead of a division by zero.
            if (totalMaxLev != 0)
                progress = (float) totalCurLev / (float) totalMaxLev;
            else
            {
                progress = 0;
            }

            if (progress > 1)
            {
                progress = 1;
                Debug.LogError("Some thing wrong!!!");
            }

            return progress;
        }


        //生成随机地域名
        public static TerrainName GenerateRandomTerrain(GameMode gameMode)
        {
            TerrainName[] terrainRandomNames;

            // Free flight always returns HD without drawing; the two activity modes share the same
            // five terrains, and every other mode adds HY as a sixth.
            if (gameMode== GameMode.PHOTON_ACT_BDB)
            {
                terrainRandomNames = new []
                {
                    TerrainName.HD, //大漠
                    TerrainName.HM, //海滨小镇
                    TerrainName.HL, //原始丛林
                    TerrainName.XS,//雪山
                    TerrainName.HG//海沟
                };
            }
            else if (gameMode == GameMode.PHOTON_ACT_CFB)
            {
                terrainRandomNames = new []
                {
                    TerrainName.HD, //大漠
                    TerrainName.HM, //海滨小镇
                    TerrainName.HL, //原始丛林
                    TerrainName.XS,//雪山
                    TerrainName.HG//海沟
                };
            }
            else if (gameMode == GameMode.PHOTON_FREE_FLIGHT)
            {
                return TerrainName.HD;
            }
            else
            {
                terrainRandomNames = new []
                {
                   TerrainName.HD, //大漠
                   TerrainName.HM, //海滨小镇
                   TerrainName.HL, //原始丛林
                   TerrainName.XS,//雪山
                   TerrainName.HG, //海沟
                   TerrainName.HY
                };
            }

            // Reseeds Unity's global Random from the tick count, which also resets the sequence
            // for every other user of UnityEngine.Random.
            Random.InitState(Environment.TickCount);
            var newTerrainName = terrainRandomNames[Random.Range(0, terrainRandomNames.Length)];
            // Draws again until the pick differs from the current battle terrain; each list holds
            // several terrains, so the loop ends once a different one comes up.
            while (BattleContext.TerrainName == newTerrainName)
            {
                newTerrainName = terrainRandomNames[Random.Range(0, terrainRandomNames.Length)];
            }

            return newTerrainName;
        }

        public static string GetRandomString(int count)
        {
            int intVal;
            string val = string.Empty;
            System.Random rd = new System.Random();
            for (int i = 0; i < count; ++i)
            {
                intVal = rd.Next();
                // Next() is never negative, so the remainder is 0 to 35: 0 to 9 plus 48 give '0'
                // to '9', and 10 to 35 plus 55 give 'A' to 'Z', e.g. 12 becomes 'C'.
                intVal = intVal % 36;
                if (intVal < 10)
                    intVal += 48;
                else
                    intVal += 55;
                val += (char)intVal;
            }
            return val;
        }

        // Converts a value handed over from Lua (numbers come as double) to the given type.
        public static object ConvertToType(object value, Type type)
        {
            return Convert.ChangeType(value, type);
        }

        /// <summary>
        /// 获取本地存储的服务器区域ID
        /// </summary>
        public static ServerRegion GetSelectRegion()
        {
            ServerRegion serverRegion;

            // Only Android reads a stored choice: the saved int is cast straight to ServerRegion,
            // and with no saved key, simplified Chinese gives CN and any other language gives EN.
            // Editor and iOS always get CN and other platforms EN; nothing is written back.
            if (GameConfig.Platform == Platform.Android)
            {
                if (!PlayerPrefs.HasKey("SelectedRegion"))
                {
                    serverRegion = LanguageManager.IsChineseSimplified() ? ServerRegion.CN : ServerRegion.EN;
                }
                else
                    serverRegion = (ServerRegion)PlayerPrefs.GetInt("SelectedRegion");
            }
            else if (GameConfig.Platform == Platform.Editor || GameConfig.Platform == Platform.iOS)
            {
                serverRegion = ServerRegion.CN;
            }
            else
            {
                serverRegion = ServerRegion.EN;
            }

            return serverRegion;
        }
    }
}
