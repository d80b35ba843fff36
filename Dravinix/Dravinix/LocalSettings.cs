/*
 * Keeps the player's settings in memory and writes each change straight back through prefs, built
 * around MakeKey, which turns a key into UserId_key; music and sound are also written to
 * device-wide keys through PlayerPrefsVL. On-screen control positions are "x,y,scale" strings:
 * most controls have a gravity slot and a virtual slot chosen by isGravity, while the speed and
 * joystick controls have one slot each. The constructor reads only music, sound and the policy
 * flag, so Reload must run before layout, quality, region or instruction values are read.
 * GetSingleKeyPosition parses a control's string into a position and scale.
 */
using GameFramework;
using UnityEngine;
using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// 存储在本地的用户设置
    /// </summary>
    public class LocalSettings : ILocalSettings
    {
        /// <summary>
        /// 常用键值
        /// </summary>
        string dfmVec = "96,128,1";
        /// <summary>
        /// Default layouts, including dfmVec above, are "x,y,scale" strings that Reload falls back
        /// to and GetSingleKeyPosition returns on reset; "96,128,1" parses to position (96,128,0)
        /// and scale 1.
        /// </summary>
        string bombVec = "132,0,1";
        string gravitySpeedUp = "278,-172,1";
        string gravitySpeedDown = "278,-328,1";
        string joystick = "283,-258,1";
        string cannonVec = "-146,-90,1";
        string missileGrVec = "-200,-257,1";
        string missileVec = "-146,90,1";
        string joystickSpeedUp = "-382,-225,1";
        string joystickSpeedDown = "-382,-397,1";
        string yg = "-142,-260,1";

        /// <summary>
        /// 重力横版cokey
        /// </summary>
        string dfmVec_gra;
        /// <summary>
        /// Gravity-mode layout, null until Reload fills each slot from prefs or the matching
        /// default; the four speed and joystick slots here serve both modes.
        /// </summary>
        string bombVec_gra;
        string gravitySpeedControlUpVec;
        string gravitySpeedControlDownVec;
        string joystickVec;
        string cannonVec_gra;
        string missileGrVec_gra;
        string missileVec_gra;
        string joystickSpeedControlUpVec;
        string joystickSpeedControlDownVec;
        string yg_gra;

        /// <summary>
        /// 虚拟横版cokey
        /// </summary>
        string dfmVec_vir;
        /// <summary>
        /// Virtual-mode layout for the six controls that have a per-mode slot, also null until
        /// Reload.
        /// </summary>
        string bombVec_vir;
        string cannonVec_vir;
        string missileGrVec_vir;
        string missileVec_vir;
        string yg_vir;

        PlayerPrefsWithKeyWrapper prefs;
        /// <summary>
        /// These start from the device-wide keys in the constructor; Reload then overwrites them
        /// with the per-user keys.
        /// </summary>
        private bool musicOn = true; //音乐
        private bool soundOn = true; //音效
        private bool agreePolicy; //是否同意用户隐私条款 
        private int pictrueQuality; //画质等级
        private int fpsQuality; //fps等级
        /// <summary>
        /// Bitmask read by GetInstructionList; the default 3 sets bits 0 and 1.
        /// </summary>
        private int instructionSetting = 3; //指令开关记录
        /// <summary>
        /// Reused by every GetInstructionList call rather than reallocated.
        /// </summary>
        private List<int> instructionList = new List<int>();

        public LocalSettings()
        {
            // _keyCaches already exists here because field initializers run before the constructor
            // body, even though it is declared further down.
            prefs = new PlayerPrefsWithKeyWrapper(MakeKey);
            // Music and sound come from PlayerPrefsVL rather than the user-keyed prefs, so
            // together with the policy flag they are usable before Reload.
            musicOn = PlayerPrefsVL.GetBool("DeviceMusicOn", true);
            soundOn = PlayerPrefsVL.GetBool("DeviceSoundOn", true);
            agreePolicy = prefs.GetBool("AgreePolicy", false);
        }

        /// <summary>
        /// 重新读取预存数据
        /// </summary>
        public void Reload()
        {
            // Assigning through the properties writes ServerRegion, PictrueQuality and FPSQuality
            // straight back to prefs and applies quality and FPS now; a missing region becomes
            // value 0.
            ServerRegion = (ServerRegion)prefs.GetInt("ServerRegion", 0);
            // Music and sound go to the fields directly, so no SwitchMusic broadcast is sent and
            // the device keys are left unchanged.
            musicOn = prefs.GetBool("MusicOn", true);
            soundOn = prefs.GetBool("SoundOn", true);
            PictrueQuality = prefs.GetInt("PictrueQuality", 0);
            FPSQuality = prefs.GetInt("FPSQuality", 0);

            // Goes to the field, not the property, so nothing is written back.
            instructionSetting = prefs.GetInt("Instruction", 3);
            // The gravity and virtual slots of one control fall back to the same default string.
            dfmVec_gra = prefs.GetString("dfmVec_gra", dfmVec);
            bombVec_gra = prefs.GetString("bombVec_gra", bombVec);
            gravitySpeedControlUpVec = prefs.GetString("gravitySpeedControlUpVec", gravitySpeedUp);
            gravitySpeedControlDownVec = prefs.GetString("gravitySpeedControlDownVec", gravitySpeedDown);
            joystickVec = prefs.GetString("joystickVec", joystick);
            cannonVec_gra = prefs.GetString("cannonVec_gra", cannonVec);
            missileGrVec_gra = prefs.GetString("missileGrVec_gra", missileGrVec);
            missileVec_gra = prefs.GetString("missileVec_gra", missileVec);
            joystickSpeedControlUpVec = prefs.GetString("joystickSpeedControlUpVec", joystickSpeedUp);
            joystickSpeedControlDownVec = prefs.GetString("joystickSpeedControlDownVec", joystickSpeedDown);
            yg_gra = prefs.GetString("yg_gra", yg);

            dfmVec_vir = prefs.GetString("dfmVec_vir", dfmVec);
            bombVec_vir = prefs.GetString("bombVec_vir", bombVec);
            cannonVec_vir = prefs.GetString("cannonVec_vir", cannonVec);
            missileGrVec_vir = prefs.GetString("missileGrVec_vir", missileGrVec);
            missileVec_vir = prefs.GetString("missileVec_vir", missileVec);
            yg_vir = prefs.GetString("yg_vir", yg);
        }

        /// <summary>
        /// 是否有服战区设置
        /// </summary>
        public bool HasServerRegion()
        {
            // Lets a caller tell a stored region from the 0 that Reload uses when the key is
            // absent.
            return prefs.HasKey("ServerRegion");
        }

        /// <summary>
        /// DFM
        /// </summary>
        /// <value>DFM</value>
        public string DFM
        {
            // Reads the slot for the current mode; the setter writes that same slot to memory and
            // prefs at once, so calling SetIsGravity between calls changes which slot is touched.
            // Bomb, Cannon, MissileGr, Missile and YG follow this pattern.
            get
            {
                if (isGravity)
                    return dfmVec_gra;
                else
                    return dfmVec_vir;
            }
            set
            {
                if (isGravity)
                {
                    dfmVec_gra = value;
                    prefs.SetString("dfmVec_gra", dfmVec_gra);
                }
                else
                {
                    dfmVec_vir = value;
                    prefs.SetString("dfmVec_vir", dfmVec_vir);
                }
            }
        }

        /// <summary>
        /// 炸弹
        /// </summary>
        /// <value>炸弹</value>
        public string Bomb
        {
            get
            {
                if (isGravity)
                    return bombVec_gra;
                else
                    return bombVec_vir;
            }
            set
            {
                if (isGravity)
                {
                    bombVec_gra = value;
                    prefs.SetString("bombVec_gra", bombVec_gra);
                }
                else
                {
                    bombVec_vir = value;
                    prefs.SetString("bombVec_vir", bombVec_vir);
                }
            }
        }

        /// <summary>
        /// 重力加速
        /// </summary>
        /// <value>重力加速</value>
        public string GravitySpeedUp
        {
            // No per-mode slot: the same value is returned and stored whatever isGravity is, as
            // for GravitySpeedDown, Joystick, JoystickSpeedUp and JoystickSpeedDown.
            get
            {
                return gravitySpeedControlUpVec;
            }
            set
            {
                gravitySpeedControlUpVec = value;
                prefs.SetString("gravitySpeedControlUpVec", gravitySpeedControlUpVec);
            }
        }

        /// <summary>
        /// 重力减速
        /// </summary>
        /// <value>重力减速</value>
        public string GravitySpeedDown
        {
            get
            {
                return gravitySpeedControlDownVec;
            }
            set
            {
                gravitySpeedControlDownVec = value;
                prefs.SetString("gravitySpeedControlDownVec", gravitySpeedControlDownVec);
            }
        }

        /// <summary>
        /// 摇杆
        /// </summary>
        /// <value>摇杆</value>
        public string Joystick
        {
            get
            {
                return joystickVec;
            }
            set
            {
                joystickVec = value;
                prefs.SetString("joystickVec", joystickVec);
            }
        }

        /// <summary>
        /// 发射
        /// </summary>
        /// <value>发射</value>
        public string Cannon
        {
            get
            {
                if (isGravity)
                    return cannonVec_gra;
                else
                    return cannonVec_vir;
            }
            set
            {
                if (isGravity)
                {
                    cannonVec_gra = value;
                    prefs.SetString("cannonVec_gra", cannonVec_gra);
                }
                else
                {
                    cannonVec_vir = value;
                    prefs.SetString("cannonVec_vir", cannonVec_vir);
                }
            }
        }

        /// <summary>
        /// 制导导弹
        /// </summary>
        /// <value>制导导弹</value>
        public string MissileGr
        {
            get
            {
                if (isGravity)
                    return missileGrVec_gra;
                else
                    return missileGrVec_vir;
            }
            set
            {
                if (isGravity)
                {
                    missileGrVec_gra = value;
                    prefs.SetString("missileGrVec_gra", missileGrVec_gra);
                }
                else
                {
                    missileGrVec_vir = value;
                    prefs.SetString("missileGrVec_vir", missileGrVec_vir);
                }
            }
        }

        /// <summary>
        /// 导弹
        /// </summary>
        /// <value>导弹</value>
        public string Missile
        {
            get
            {
                if (isGravity)
                    return missileVec_gra;
                else
                    return missileVec_vir;
            }
            set
            {
                if (isGravity)
                {
                    missileVec_gra = value;
                    prefs.SetString("missileVec_gra", missileVec_gra);
                }
                else
                {
                    missileVec_vir = value;
                    prefs.SetString("missileVec_vir", missileVec_vir);
                }
            }
        }

        /// <summary>
        /// 摇杆加速
        /// </summary>
        /// <value>摇杆加速</value>
        public string JoystickSpeedUp
        {
            get
            {
                return joystickSpeedControlUpVec;
            }
            set
            {
                joystickSpeedControlUpVec = value;
                prefs.SetString("joystickSpeedControlUpVec", joystickSpeedControlUpVec);
            }
        }

        /// <summary>
        /// 摇杆减速
        /// </summary>
        /// <value>摇杆减速</value>
        public string JoystickSpeedDown
        {
            get
            {
                return joystickSpeedControlDownVec;
            }
            set
            {
                joystickSpeedControlDownVec = value;
                prefs.SetString("joystickSpeedControlDownVec", joystickSpeedControlDownVec);
            }
        }

        /// <summary>
        /// YG
        /// </summary>
        /// <value>YG</value>
        public string YG
        {
            get
            {
                if (isGravity)
                    return yg_gra;
                else
                    return yg_vir;
            }
            set
            {
                if (isGravity)
                {
                    yg_gra = value;
                    prefs.SetString("yg_gra", yg_gra);
                }
                else
                {
                    yg_vir = value;
                    prefs.SetString("yg_vir", yg_vir);
                }
            }
        }

        /// <summary>
        /// 音乐
        /// </summary>
        /// <value>音乐</value>
        public bool MusicOn
        {
            get { return musicOn; }
            set
            {
                musicOn = value;
                //开启关闭Basic音乐
                Messenger<bool>.Broadcast("SwitchMusic", musicOn);
                prefs.SetBool("MusicOn", musicOn);
                // Also written device-wide, so the next construction starts from this value.
                PlayerPrefsVL.SetBool("DeviceMusicOn", value);
            }
        }

        /// <summary>
        /// 音效
        /// </summary>
        /// <value>音效</value>
        public bool SoundOn
        {
            get { return soundOn; }
            set
            {
                soundOn = value;
                prefs.SetBool("SoundOn", soundOn);
                PlayerPrefsVL.SetBool("DeviceSoundOn", value);
            }
        }

        /// <summary>
        /// 是否同意用户条款
        /// </summary>
        /// <value>AgreePolicy</value>
        public bool AgreePolicy
        {
            get { return agreePolicy; }
            set
            {
                agreePolicy = value;
                prefs.SetBool("AgreePolicy", agreePolicy);
                // The only setter here that calls prefs.Save right away.
                prefs.Save();
            }
        }

        /// <summary>
        /// 画质等级
        /// </summary>
        /// <value>PictrueQuality</value>
        public int PictrueQuality
        {
            get
            {
                return pictrueQuality;
            }
            set
            {
                pictrueQuality = value;
                // Applies the quality level immediately, including when Reload assigns it.
                QualityController.SetQualityLevel(value);
                prefs.SetInt("PictrueQuality", pictrueQuality);
            }
        }

        /// <summary>
        /// FPS等级
        /// </summary>
        /// <value>FPSQuality</value>
        public int FPSQuality
        {
            get
            {
                return fpsQuality;
            }
            set
            {
                fpsQuality = value;
                // 0 selects 30 FPS; any other value, negatives included, selects 60.
                if (value == 0)
                {
                    FPSController.SetFPS30();
                }
                else
                {
                    FPSController.SetFPS60();
                }

                prefs.SetInt("FPSQuality", fpsQuality);
            }
        }

        ServerRegion _serverRegion;

        /// <summary>
        /// 服战区设置
        /// </summary>
        /// <value>服战区</value>
        public ServerRegion ServerRegion
        {
            get { return _serverRegion; }
            set
            {
                _serverRegion = value;
                // Stored as its int value; Reload casts it back.
                prefs.SetInt("ServerRegion", (int)_serverRegion);
            }
        }

        /// <summary>
        /// Starts true, so gravity slots are used until SetIsGravity(false); changing it reloads
        /// nothing and only redirects later property reads and writes.
        /// </summary>
        bool isGravity = true;
        /// <summary>
        /// Maps a plain key to its UserId-prefixed form; filled by MakeKey.
        /// </summary>
        private Dictionary<string, string> _keyCaches = new Dictionary<string, string>();
        public void SetIsGravity(bool pIsGravity)
        {
            isGravity = pIsGravity;
        }

        /// <summary>
        /// 设置按键位置
        /// </summary>
        public void SetKeyPosition(string name, string vct)
        {
            // Names match the property names and writes go through those properties, so the
            // current mode picks the slot; an unknown name is ignored.
            switch (name)
            {
                case "DFM":
                    DFM = vct;
                    break;
                case "Bomb":
                    Bomb = vct;
                    break;
                case "GravitySpeedUp":
                    GravitySpeedUp = vct;
                    break;
                case "GravitySpeedDown":
                    GravitySpeedDown = vct;
                    break;
                case "Joystick":
                    Joystick = vct;
                    break;
                case "Cannon":
                    Cannon = vct;
                    break;
                case "MissileGr":
                    MissileGr = vct;
                    break;
                case "Missile":
                    Missile = vct;
                    break;
                case "JoystickSpeedUp":
                    JoystickSpeedUp = vct;
                    break;
                case "JoystickSpeedDown":
                    JoystickSpeedDown = vct;
                    break;
                case "YG":
                    YG = vct;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 获取单个按键位置
        /// </summary>
        public void GetSingleKeyPosition(string name, ref Vector3 pos, ref float scl, bool isReset = false)
        {
            // With isReset the default string is used instead of the stored one; for
            // GravitySpeedUp/Down this happens only in gravity mode, and for Joystick and
            // JoystickSpeedUp/Down only in virtual mode, otherwise the stored value is read.
            string vecScl = string.Empty;
            switch (name)
            {
                case "DFM":
                    if (isReset)
                        vecScl = dfmVec;
                    else
                        vecScl = DFM;
                    break;
                case "Bomb":
                    if (isReset)
                        vecScl = bombVec;
                    else
                        vecScl = Bomb;
                    break;
                case "GravitySpeedUp":
                    if (isReset && isGravity)
                        vecScl = gravitySpeedUp;
                    else
                        vecScl = GravitySpeedUp;
                    break;
                case "GravitySpeedDown":
                    if (isReset && isGravity)
                        vecScl = gravitySpeedDown;
                    else
                        vecScl = GravitySpeedDown;
                    break;
                case "Joystick":
                    if (isReset && !isGravity)
                        vecScl = joystick;
                    else
                        vecScl = Joystick;
                    break;
                case "Cannon":
                    if (isReset)
                        vecScl = cannonVec;
                    else
                        vecScl = Cannon;
                    break;
                case "MissileGr":
                    if (isReset)
                        vecScl = missileGrVec;
                    else
                        vecScl = MissileGr;
                    break;
                case "Missile":
                    if (isReset)
                        vecScl = missileVec;
                    else
                        vecScl = Missile;
                    break;
                case "JoystickSpeedUp":
                    if (isReset && !isGravity)
                        vecScl = joystickSpeedUp;
                    else
                        vecScl = JoystickSpeedUp;
                    break;
                case "JoystickSpeedDown":
                    if (isReset && !isGravity)
                        vecScl = joystickSpeedDown;
                    else
                        vecScl = JoystickSpeedDown;
                    break;
                case "YG":
                    if (isReset)
                        vecScl = yg;
                    else
                        vecScl = YG;
                    break;
                default:
                    // An unknown name leaves an empty string, whose single empty piece makes
                    // float.Parse below throw; a slot still null because Reload has not run throws
                    // at Split.
                    vecScl = string.Empty;
                    break;
            }
            string[] pstArr = vecScl.Split(',');
            // Needs at least three comma-separated numbers; e.g. "-146,-90,1" gives position
            // (-146,-90,0) and scale 1, and z is always 0.
            Vector3 vec3 = new Vector3(float.Parse(pstArr[0]), float.Parse(pstArr[1]), 0);
            pos = vec3;
            float scale = float.Parse(pstArr[2]);
            scl = scale;
        }

        #region 指引开关设置
        /// <summary>
        /// 指引开关设置
        /// </summary>
        public int InstructionSetting
        {
            get
            {
                return instructionSetting;
            }
            set
            {
                instructionSetting = value;
                prefs.SetInt("Instruction", instructionSetting);
            }
        }

        /// <summary>
        /// 获取指引开关列表
        /// </summary>
        public List<int> GetInstructionList()
        {
            // Cleared first so repeated calls do not pile up entries.
            instructionList.Clear();
            // Entries 0 and 1 are always present whatever the mask holds.
            instructionList.Add(0);
            instructionList.Add(1);
            for (int i = 0; i < 10; i++)
            {
                // Bit i of the mask adds entry i+2, and only bits 0 to 9 are checked; e.g. 5 (bits
                // 0 and 2) gives 0, 1, 2, 4. The same list instance is returned each call, so an
                // earlier result is refilled too.
                int judgetNum = instructionSetting & (1 << i);
                if (judgetNum > 0)
                {
                    instructionList.Add(i + 2);
                }
            }
            return instructionList;
        }
        #endregion

        #region 驱动保险柜相关接口
        /// <summary>
        /// 获取存储键
        /// </summary>
        /// <returns>存储键</returns>
        /// <param name="key">普通键</param>
        string MakeKey(string key)
        {
            // Each key gets the prefix once, e.g. key "MusicOn" for user id u1 becomes
            // "u1_MusicOn"; the cached result keeps the old user id until ClearKeyCaches empties
            // the cache.
            if (_keyCaches.ContainsKey(key))
                return _keyCaches[key];
            else
            {
                _keyCaches[key] = $"{Identifys.UserId}_{key}";
                return _keyCaches[key];
            }
        }

        /// <summary>
        /// 清空键缓存
        /// </summary>
        public void ClearKeyCaches()
        {
            // After this, the next MakeKey call for each key rebuilds it from the current
            // Identifys.UserId.
            _keyCaches.Clear();
        }
        #endregion
    }
}
