/*
 * Static helpers shared across the game, plus a small binding context for team pages. Battle
 * scenes are entered only through LoadLevel: it stores the target in NextLevel and then loads the
 * Level3 scene. Objects become JSON by reflecting over their public fields, and NetStringConstruct
 * reverses this through ReadType, which hands lists, dictionaries and arrays to matching readers.
 * EncodeInt scrambles an int reversibly, so DecodeInt is the same call. The remaining helpers
 * handle strings, numbers, randomness, costs and error dialogs, and keep little state beyond
 * NextLevel and the global random seed.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using MiniJSON;


/// <summary>
/// Stateless apart from NextLevel and the random seed that GenerateRandomTerrain resets; every
/// member is static.
/// </summary>
public static class Utils
{
    public const int IntDefaultVal = -1;

    /// <summary> 记录当前关卡名，只有在开局时才设置，退局等操作会将其清空
    /// 如果为空，就说明当前可能处在机库场景</summary>
    public static string NextLevel = string.Empty;
    //用于保存序列值的类，这些类型都是可以支持的类型
    private static List<Type> supportedType = new List<Type> {
        typeof(string), typeof(int), typeof(float), typeof(bool),
        typeof(string[]), typeof(int[]), typeof(float[]), typeof(bool[]),
        typeof(List<string>), typeof(List<int>), typeof(List<float>), typeof(List<bool>),
        typeof(Dictionary<string, string>), typeof(Dictionary<string, int>), typeof(Dictionary<string, float>), typeof(Dictionary<string, bool>),
        typeof(Dictionary<string, Dictionary<string, string>>), typeof(Dictionary<string, Dictionary<string, int>>), typeof(Dictionary<string, Dictionary<string, float>>), typeof(Dictionary<string, Dictionary<string, bool>>)
    };
    /// <summary>
    /// 载入对战场景
    /// 对战场景统一走这个方法进入
    /// </summary>
    /// <param name="levelName"></param>
    public static void LoadLevel(string levelName) {
        // When there is no network, InternetReachability has already shown its dialog, so this
        // only broadcasts LoadGameError and returns. NextLevel and the current scene are left
        // untouched.
        if (!InternetReachability())
        {
            Messenger.Broadcast("LoadGameError");
            return;
        }

        // Only "Level4" leaves the chat room and enters the battlefield first. If EnterBettlefield
        // returns false, the method returns before time is resumed or NextLevel is set, so no
        // scene loads.
        if (levelName == "Level4")
        {
            // 进入对战场景后，离开当前聊天室
            MonoSingleton<RongCloudChatManager>.inst.LeaveCurrenChatRoom();

            // 进入战场
            if (!HotFixHelper.Inst.EnterBettlefield())
                return;
        }   

        TimeEx.ResumeTime();//以免上次游戏的ResumeTime的线程没有跑到，导致场景加载不完全                                       
        // The scene actually loaded is always Level3, whatever levelName is. The requested level
        // reaches the new scene only through NextLevel and the UtilsLoadLevel broadcast, so
        // NextLevel must be assigned before both.
        NextLevel = levelName;
        Messenger.Broadcast("UtilsLoadLevel");
        Application.LoadLevel("Level3");
    }

    ///载入机库场景的接口
    public static void LoadToLevel1() {
        // Resumes time first, drops any matchmaking connection, and re-enables both landscape
        // rotations before loading Level1, so the hangar scene starts unpaused and free to rotate.
        TimeEx.ResumeTime();

        //加入过联网对战匹配之后，切换回机库要断开匹配连接
        MonoSingleton<PhotonMatchingManager>.inst.Disconnect();
        //恢复屏幕旋转
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Application.LoadLevel("Level1");
    }


    public static void SetCurrentLevel(string levelName) {
        // A direct forward to LevelManager; it does not touch NextLevel.
        LevelManager.SetCurrentLevel(levelName);
    }
    /// <summary>
    /// 联网检测的方法 目前看主要是为了处理开关机的时候可能没网
    /// </summary>
    /// <returns></returns>
    public static bool InternetReachability() {
        // The error dialog is shown here, so callers should act only on the returned false and not
        // show a second message.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            MonoSingleton<PageController>.inst.ShowConfirmDialogPage("Error", "NotReachable", "OK", null, true,false,true);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 把两个字符串数组合并为一个
    /// </summary>
    /// <param name="array1"></param>
    /// <param name="array2"></param>
    /// <returns></returns>
    public static string[] CombineArray(string[] array1, string[] array2) {
        // The result holds array1 followed by array2. In the second loop, index i reads array2[i -
        // array1.Length]; for example {"a"} and {"b","c"} give {"a","b","c"}. Either argument
        // being null throws at .Length.
        string[] array = new string[array1.Length + array2.Length];
        for (int i = 0; i < array1.Length; i++) {
            array[i] = array1[i];
        }
        for (int i = array1.Length; i < array.Length; i++) {
            array[i] = array2[i - array1.Length];
        }
        return array;
    }

    /// <summary>
    /// 给字符串进行MD5加密
    /// 保持小写输出
    /// </summary>
    /// <param name="strToEncrypt"></param>
    /// <returns></returns>
    public static string Md5Sum(string strToEncrypt) {
        // The text is hashed as its UTF-8 bytes. The 16 MD5 bytes are then written as 32 lowercase
        // hex digits.
        var ue = new System.Text.UTF8Encoding();
        var bytes = ue.GetBytes(strToEncrypt);

        var md5 = new MD5CryptoServiceProvider();
        var hashBytes = md5.ComputeHash(bytes);

        string hashString = string.Empty;
        for (int i = 0; i < hashBytes.Length; i++) {
            // Convert.ToString(b, 16) drops leading zeros, so byte 0x0a gives "a", and PadLeft(2)
            // restores it to "0a". Sixteen two-digit pairs already make 32 characters before the
            // final PadLeft.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
        return hashString.PadLeft(32, '0');
    }

    /// <summary>
    /// 把一个字符串转换为byte数组 utf8编解码
    /// </summary>
    /// <returns>The to ascii.</returns>
    /// <param name="str">Str.</param>
    public static byte[] StrToByteAry(string str) {
        return Encoding.UTF8.GetBytes(str);
    }

    /// <summary>
    /// 获取byte异或结果的方法
    /// </summary>
    /// <returns>The xor.</returns>
    /// <param name="a">A.</param>
    /// <param name="b">The blue component.</param>
    public static byte Xor(byte a, byte b) {
        // a ^ b is computed as int, but two bytes always XOR to 0..255, so Convert.ToByte cannot
        // overflow.
        return Convert.ToByte(a ^ b);
    }

    /// <summary>
    /// 依据概率返回随机数的方法，假定概率之和为1
    /// (retval <= size of probs)
    /// </summary>
    /// <returns>The choose.</returns>
    /// <param name="probs">Probs.</param>
    public static int Choose(float[] probs) {
        // The weights are summed and the random point is scaled by that total, so they need not
        // add up to 1.
        float total = 0;
        foreach (float elem in probs) {
            total += elem;
        }
        float randomPoint = UnityEngine.Random.value * total;
        // Walks the weights, subtracting each one until the point falls inside a bucket. With
        // {0.2, 0.5, 0.3} and a random value of 0.6, the point is 0.6; it is not below 0.2, so it
        // becomes 0.4, which is below 0.5, giving index 1. A weight of 0 is never picked by this
        // test.
        for (int i = 0; i < probs.Length; i++) {
            if (randomPoint < probs[i])
                return i;
            else
                randomPoint -= probs[i];
        }
        // Catches a point that lands at or beyond the end, for example a random value of 1 or
        // float rounding, and maps it to the last index. An empty array skips the loop and returns
        // -1.
        return probs.Length - 1;
    }

    /// <summary>
    /// 依据这些支持的类型把一个对象转换为字符串的方法 一般用于把配置文件的对象转换为json格式的字符串再存到文件里，
    /// 但是目前被ork所对应的物体丢进去后不能被正确序列化，需要手动调整对应的对象类型，这明显也是一个坑，暂时不知道这两个难点怎么能平滑解决
    /// </summary>
    /// <returns>The object.</returns>
    /// <param name="obj">Object.</param>
    public static string SerializeObject(object obj) {
        if (obj != null) {
            // Only public instance fields are read; properties are ignored. A field is kept only
            // if its exact type is in supportedType, so List<double> or a subclass is logged and
            // skipped. A null obj returns null.
            FieldInfo[] propertys = obj.GetType().GetFields();
            Dictionary<string, object> dict = new Dictionary<string, object>();
            foreach (FieldInfo p in propertys) {
                //依据属性类型来决定是否能够被转换
                if (IsSupportType(p.FieldType)) {
                    dict.Add(p.Name, p.GetValue(obj));
                } else {
                    MyDebug.Debug.LogWarning(p.Name + " " + p.FieldType + " not support");
                }
            }

            // The name-to-value dictionary is written with MiniJSON, giving one flat JSON object
            // keyed by field name.
            return Json.Serialize(dict);
        }
        return null;
    }

    /// <summary>
    /// 判断是否是本方法支持的类型的方法，json序列化的储存格式有所不同
    /// </summary>
    /// <returns><c>true</c>, if support type was ised, <c>false</c> otherwise.</returns>
    /// <param name="t">T.</param>
    static bool IsSupportType(Type t) {
        // The test is exact Type equality against the list, with no assignability or
        // generic-argument matching.
        if (supportedType.Contains(t))
            return true;
        return false;
    }

    /// <summary>
    /// 判断目标在不在相机视野里的方法，其实这个方法的效率较低，而且对超出Camera farClipPane的情况无法做出正确判断
    /// </summary>
    /// <returns><c>true</c> if this instance is tag in camera view the specified tag cam; otherwise, <c>false</c>.</returns>
    /// <param name="tag">游戏目标</param>
    /// <param name="cam">相机</param>
    public static bool IsObjInCameraView(Transform tag, Camera cam) {

        if (tag == null || cam == null) {
            return false;
        }

        // Viewport x and y must lie strictly between 0 and 1, meaning inside the screen edges. z
        // is the distance in front of the camera, so a point at (0.5, 0.5, -3) is behind the
        // camera and returns false.
        Vector3 viewPos = cam.WorldToViewportPoint(tag.position);

        if (viewPos.x > 0 && viewPos.x < 1 && viewPos.y > 0 && viewPos.y < 1 && viewPos.z > 0
            && viewPos.z < cam.farClipPlane) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 判断两个游戏物体是否为敌对关系的方法，判断是使用Tag判定， 没有用切换组(layer)这种方法
    /// </summary>
    /// <returns><c>true</c>, if enemy tag was ised, <c>false</c> otherwise.</returns>
    /// <param name="myTag">My tag.</param>
    /// <param name="targetTag">Target tag.</param>
    /// <param name="gameMode">Game mode.</param>
    public static bool IsEnemyTag(string myTag, string targetTag, GameModes gameMode) {
        // Only the tags "Enemy" and "Friend" take part; any other tag on either side gives false.
        bool result = false;
        if (myTag == "Enemy" || myTag == "Friend") {
            if (targetTag == "Enemy" || targetTag == "Friend") {
                // In SCUFFLE every such pair is hostile, so Friend against Friend gives true. In
                // other modes only opposite tags are hostile.
                if (gameMode == GameModes.SCUFFLE) {
                    result = true;
                } else if (myTag != targetTag) {
                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 显示组合两个城市掉落的方法
    /// </summary>
    /// <returns>The merge.</returns>
    /// <param name="av1">Av1.</param>
    /// <param name="av2">Av2.</param>
    public static T Merge<T>(T av1, T av2) where T : ScriptableObject {
        T merged = ScriptableObject.CreateInstance<T>();
        // If one side is null, the other object itself is returned, not a merged copy. Both being
        // null returns null.
        if (av1 == null && av2 == null) {
            return null;
        }
        if (av1 == null && av2 != null) {
            return av2;
        }
        if (av1 != null && av2 == null) {
            return av1;
        }

        // Fields are taken from the new instance's type and read from both inputs. Floats and ints
        // are added, for example 1.5 + 2 = 3.5, and bools are ORed. Fields of any other type keep
        // the new instance's defaults.
        FieldInfo[] fileds = merged.GetType().GetFields();
        for (int i = 0; i < fileds.Length; i++) {
            //这个内容内部可以使用泛型重构，但是目前的问题是，其他方法都认为这玩意是一个对象，而不是一个数值
            if (fileds[i].FieldType == typeof(float)) {
                float tempValue = Convert.ToSingle(fileds[i].GetValue(av1)) + Convert.ToSingle(fileds[i].GetValue(av2));
                fileds[i].SetValue(merged, tempValue);
            } else if (fileds[i].FieldType == typeof(int)) {
                int tempValue = Convert.ToInt32(fileds[i].GetValue(av1)) + Convert.ToInt32(fileds[i].GetValue(av2));
                fileds[i].SetValue(merged, tempValue);
            } else if (fileds[i].FieldType == typeof(bool)) {
                bool tempValue = Convert.ToBoolean(fileds[i].GetValue(av1)) || Convert.ToBoolean(fileds[i].GetValue(av2));
                fileds[i].SetValue(merged, tempValue);
            }
        }

        return merged;
    }

    /// <summary>
    /// 把一个对象转换为适合网络传输的字符串，其实这个方法和SerializeObject也差不了多少，只是对vector3，四元数做了专门处理。
    /// </summary>
    /// <returns>The to string.</returns>
    /// <param name="obj">Origin.</param>
    /// <param name="space">Space.</param>
    public static string NetToString(System.Object obj, char space = ' ') {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        // Vector3 and Quaternion fields become tab-separated strings so MiniJSON can store them.
        // Every other public field value is handed to Json.Serialize unchanged.
        var fileds = obj.GetType().GetFields();
        foreach (var v in fileds) {
            if (v.FieldType == typeof(Vector3)) {
                dict.Add(v.Name, Vector3ToString((Vector3)v.GetValue(obj)));
            } else if (v.FieldType == typeof(Quaternion)) {
                dict.Add(v.Name, QuaternionToString((Quaternion)v.GetValue(obj)));
            } else {
                dict.Add(v.Name, v.GetValue(obj));
            }
        }
        return Json.Serialize(dict);
    }

    /// <summary>
    /// 从一个网络获得的字符串解析为一个类的方法
    /// </summary>
    /// <param name="result"></param>
    /// <param name="str"></param>
    /// <param name="space"></param>
    public static void NetStringConstruct(System.Object result, string str, char space = ' ') {
        // The text must deserialize to a JSON object. Each key is matched to a public field of
        // result's runtime type by exact name.
        Dictionary<string, object> dict = Json.Deserialize(str) as Dictionary<string, object>;
        foreach (string v in dict.Keys) {
            var f = result.GetType().GetField(v);
            //只处理存在的字段，没有对应字段的会直接跳过
            if (f != null) {
                // Each value passes through ReadType so MiniJSON's generic numbers, lists and
                // objects become the field's declared type.
                f.SetValue(result, ReadType(dict[v], f.FieldType));
            }
        }
    }

    /// <summary>
    /// Converts one MiniJSON value to type t. Checks run from specific to general: primitives, then
    /// Vector3 and Quaternion, enums, generics, arrays, and finally SerializePropertyBase
    /// subclasses. A null value or an unmatched type gives null.
    /// </summary>
    public static object ReadType(object value, Type t) {
        if (value == null)
            return null;
        //基础类型的赋值
        if (t == typeof(float))
            return System.Convert.ToSingle(value);
        if (t == typeof(double))
            return System.Convert.ToDouble(value);
        if (t == typeof(int))
            return System.Convert.ToInt32(value);
        if (t == typeof(string))
            return value.ToString();
        if (t == typeof(bool))
            return System.Convert.ToBoolean(value);
        // Vector3 and Quaternion must arrive in the tab-separated form written by Vector3ToString
        // and QuaternionToString.
        if (t == typeof(Vector3))
            return ParseVector3(value.ToString());
        if (t == typeof(Quaternion))
            return ParseQuaternion(value.ToString());

        //枚举类型能力有限，因为不知道具体的类型
        if (t.IsEnum)
            return Enum.Parse(t, value.ToString());
        

        //泛型赋值
        if (t.IsGenericType) {
            // MiniJSON yields List<object> for arrays and Dictionary<string, object> for objects,
            // so the reader is chosen by the value's runtime shape. A shape that does not suit t,
            // such as a JSON object for List<int>, ends as null inside the reader.
            List<object> jl;
            Dictionary<string, object> jd;
            if ((jl = value as List<object>) != null)
                return ReadListType(jl, t);
            else if ((jd = value as Dictionary<string, object>) != null)
                return ReadDictType(jd, t);

            return null;
        }

        //数组的赋值
        if (t.IsArray)
            return ReadArrayType(((List<object>)value).ToArray(), t);


        //自定义的这个类本身
        if (t.BaseType == typeof(SerializePropertyBase))
            return t.GetConstructor(new Type[] { typeof(string) }).Invoke(new object[] { value });

        return null;
    }

    static string Vector3ToString(Vector3 v) {
        // Invariant culture keeps '.' as the decimal mark on every device, so (1, 2.5, -3) becomes
        // "1\t2.5\t-3". ParseVector3 reads it back.
        return v.x.ToString(CultureInfo.InvariantCulture) + "\t" + v.y.ToString(CultureInfo.InvariantCulture) + "\t" + v.z.ToString(CultureInfo.InvariantCulture);
    }

    static string QuaternionToString(Quaternion q) {
        return q.x.ToString(CultureInfo.InvariantCulture) + "\t" + q.y.ToString(CultureInfo.InvariantCulture) + "\t" + q.z.ToString(CultureInfo.InvariantCulture) + "\t" + q.w.ToString(CultureInfo.InvariantCulture);
    }

    static Vector3 ParseVector3(string s) {
        // A wrong number of parts returns Vector3.zero instead of throwing. A part that is not a
        // number still throws from float.Parse.
        string[] s_f = s.Split('\t');
        if (s_f.Length != 3)
            return Vector3.zero;
        Vector3 result = new Vector3(float.Parse(s_f[0], CultureInfo.InvariantCulture), float.Parse(s_f[1], CultureInfo.InvariantCulture), float.Parse(s_f[2], CultureInfo.InvariantCulture));
        return result;
    }

    static Quaternion ParseQuaternion(string s) {
        // Anything other than four tab-separated parts falls back to Quaternion.identity.
        string[] s_f = s.Split('\t');
        if (s_f.Length != 4)
            return Quaternion.identity;
        Quaternion result = new Quaternion(float.Parse(s_f[0], CultureInfo.InvariantCulture), float.Parse(s_f[1], CultureInfo.InvariantCulture), float.Parse(s_f[2], CultureInfo.InvariantCulture), float.Parse(s_f[3], CultureInfo.InvariantCulture));
        return result;
    }

    /// <summary>
    /// Handles List&lt;string&gt;, List&lt;int&gt;, List&lt;float&gt; and List&lt;bool&gt;,
    /// converting element by element. Any other list type returns null.
    /// </summary>
    static object ReadListType(List<object> obj, Type t) {
        if (obj == null)
            return null;
        if (t == typeof(List<string>)) {
            List<string> ret = new List<string>();
            foreach (var v in obj) {
                ret.Add(v.ToString());
            }
            return ret;
        }
        if (t == typeof(List<int>)) {
            List<int> ret = new List<int>();
            foreach (var v in obj) {
                ret.Add(System.Convert.ToInt32(v));
            }
            return ret;
        }
        if (t == typeof(List<float>)) {
            List<float> ret = new List<float>();
            foreach (var v in obj) {
                ret.Add(System.Convert.ToSingle(v));
            }
            return ret;
        }
        if (t == typeof(List<bool>)) {
            List<bool> ret = new List<bool>();
            foreach (var v in obj) {
                ret.Add(System.Convert.ToBoolean(v));
            }
            return ret;
        }

        return null;
    }

    /// <summary>
    /// Plain dictionaries convert each value directly. Nested dictionary and list values are
    /// converted by calling ReadType again, so {"a":{"x":1}} read as Dictionary&lt;string,
    /// Dictionary&lt;string, int&gt;&gt; goes ReadType to ReadDictType for the inner {"x":1}.
    /// </summary>
    static object ReadDictType(Dictionary<string, object> obj, Type t) {
        if (obj == null)
            return null;
        if (t == typeof(Dictionary<string, string>)) {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            foreach (var v in obj) {
                ret.Add(v.Key, v.Value.ToString());
            }
            return ret;
        }
        if (t == typeof(Dictionary<string, int>)) {
            Dictionary<string, int> ret = new Dictionary<string, int>();
            foreach (var v in obj) {
                ret.Add(v.Key, System.Convert.ToInt32(v.Value));
            }
            return ret;
        }
        if (t == typeof(Dictionary<string, float>)) {
            Dictionary<string, float> ret = new Dictionary<string, float>();
            foreach (var v in obj) {
                ret.Add(v.Key, System.Convert.ToSingle(v.Value));
            }
            return ret;
        }
        if (t == typeof(Dictionary<string, bool>)) {
            Dictionary<string, bool> ret = new Dictionary<string, bool>();
            foreach (var v in obj) {
                ret.Add(v.Key, System.Convert.ToBoolean(v.Value));
            }
            return ret;
        }
        if (t == typeof(Dictionary<string, Dictionary<string, string>>)) {
            Dictionary<string, Dictionary<string, string>> ret = new Dictionary<string, Dictionary<string, string>>();
            foreach (var v in obj) {
                ret.Add(v.Key, (Dictionary<string, string>)ReadType(v.Value, typeof(Dictionary<string, string>)));
            }
            return ret;
        }
        if (t == typeof(Dictionary<string, Dictionary<string, int>>)) {
            Dictionary<string, Dictionary<string, int>> ret = new Dictionary<string, Dictionary<string, int>>();
            foreach (var v in obj) {
                ret.Add(v.Key, (Dictionary<string, int>)ReadType(v.Value, typeof(Dictionary<string, int>)));
            }
            return ret;
        }
        if (t == typeof(Dictionary<string, Dictionary<string, float>>)) {
            Dictionary<string, Dictionary<string, float>> ret = new Dictionary<string, Dictionary<string, float>>();
            foreach (var v in obj) {
                ret.Add(v.Key, (Dictionary<string, float>)ReadType(v.Value, typeof(Dictionary<string, float>)));
            }
            return ret;
        }
        if (t == typeof(Dictionary<string, Dictionary<string, bool>>)) {
            Dictionary<string, Dictionary<string, bool>> ret = new Dictionary<string, Dictionary<string, bool>>();
            foreach (var v in obj) {
                ret.Add(v.Key, (Dictionary<string, bool>)ReadType(v.Value, typeof(Dictionary<string, bool>)));
            }
            return ret;
        }
        // A three-level type: each inner object is read as Dictionary<string, List<string>>
        // through the branch below, and each of its lists then goes through ReadListType.
        if (t == typeof(Dictionary<string, Dictionary<string, List<string>>>)) {
            Dictionary<string, Dictionary<string, List<string>>> ret = new Dictionary<string, Dictionary<string, List<string>>>();
            foreach (var v in obj) {
                ret.Add(v.Key, (Dictionary<string, List<string>>)ReadType(v.Value, typeof(Dictionary<string, List<string>>)));
            }
            return ret;
        }
        if (t == typeof(Dictionary<string, List<string>>)) {
            Dictionary<string, List<string>> ret = new Dictionary<string, List<string>>();
            foreach (var v in obj) {
                ret.Add(v.Key, (List<string>)ReadType(v.Value, typeof(List<string>)));
            }
            return ret;
        }
        if (t == typeof(Dictionary<string, List<int>>)) {
            Dictionary<string, List<int>> ret = new Dictionary<string, List<int>>();
            foreach (var v in obj) {
                ret.Add(v.Key, (List<int>)ReadType(v.Value, typeof(List<int>)));
            }
            return ret;
        }
        if (t == typeof(Dictionary<string, List<float>>)) {
            Dictionary<string, List<float>> ret = new Dictionary<string, List<float>>();
            foreach (var v in obj) {
                ret.Add(v.Key, (List<float>)ReadType(v.Value, typeof(List<float>)));
            }
            return ret;
        }
        if (t == typeof(Dictionary<string, List<bool>>)) {
            Dictionary<string, List<bool>> ret = new Dictionary<string, List<bool>>();
            foreach (var v in obj) {
                ret.Add(v.Key, (List<bool>)ReadType(v.Value, typeof(List<bool>)));
            }
            return ret;
        }
        return null;
    }

    /// <summary>
    /// Covers only string[], int[], float[] and bool[]. Each element goes through the same
    /// conversion used by the list reader.
    /// </summary>
    static object ReadArrayType(object[] obj, Type t) {
        if (obj == null)
            return null;
        if (t == typeof(string[])) {
            string[] ret = new string[obj.Length];
            for (int i = 0; i < obj.Length; i++) {
                ret[i] = obj[i].ToString();
            }
            return ret;
        }
        if (t == typeof(int[])) {
            int[] ret = new int[obj.Length];
            for (int i = 0; i < obj.Length; i++) {
                ret[i] = System.Convert.ToInt32(obj[i]);
            }
            return ret;
        }
        if (t == typeof(float[])) {
            float[] ret = new float[obj.Length];
            for (int i = 0; i < obj.Length; i++) {
                ret[i] = System.Convert.ToSingle(obj[i]);
            }
            return ret;
        }
        if (t == typeof(bool[])) {
            bool[] ret = new bool[obj.Length];
            for (int i = 0; i < obj.Length; i++) {
                ret[i] = System.Convert.ToBoolean(obj[i]);
            }
            return ret;
        }

        return null;
    }

    /// <summary>
    /// Callback shape for a JSON-RPC call: a method name followed by its arguments.
    /// </summary>
    public delegate void JSONRPCDelegate(string method, params object[] values);

    public static void Consume(Price price, JSONRPCDelegate myDelegate, string method, params object[] values) {

    }

    public static string[] ToStringArray(int[] values) {
        // 0 maps to "off" and any other value, negatives included, maps to "on"; {0, 2, -1} gives
        // {"off", "on", "on"}.
        string[] result = new string[values.Length];

        for (int i = 0; i < values.Length; i++) {
            result[i] = values[i] == 0 ? "off" : "on";
        }

        return result;
    }

    /// <summary>
    /// Xml文档中?﹟T;格式的ASCII编码转为正常文字
    /// </summary>
    /// <param name="asciiCode">Xml文档中?﹟T;格式的ASCII编码</param>
    /// <returns>正常文字</returns>
    public static string GetAsciiString(string asciiCode) {
        string pyUp = "&#";
        string pyOut = ";";
        int i = pyUp.Length;
        int j = pyOut.Length;
        int start = 0;

        // Each pass finds the first remaining "&#" and removes i + 5 + j = 8 characters ('&#',
        // five digits, ';'). The decoded character is inserted at the same index, and the loop
        // ends when no "&#" is left.
        while ((start = asciiCode.IndexOf(pyUp)) > -1) {
            // This assumes exactly five decimal digits after "&#". For example, "&#20013;" becomes
            // the character with code 20013. Shorter codes or a missing ';' would cut into the
            // following text.
            string pageCode = asciiCode.Substring(start + i, 5);
            asciiCode = asciiCode.Remove(start, i + 5 + j);
            asciiCode = asciiCode.Insert(start, ((char)Convert.ToInt32(pageCode)).ToString());
        }
        return asciiCode;
    }

    public static float PercentStrToFloat(string str) {
        // Input without '%' returns 0 without parsing. Otherwise '%' and spaces are removed, so
        // "45 %" becomes "45".
        if (str.IndexOf('%') != -1) {
            str = str.Replace("%", System.String.Empty);
            str = str.Replace(" ", System.String.Empty);
        } else {
            return 0;
        }
        // Unlike the other parsers here, float.Parse is given no culture, so it follows the
        // current thread culture. The value is then scaled by 0.01 and rounded to two decimals, so
        // 45 gives 0.45.
        float ret = float.Parse(str);
        ret *= 0.01f;
        ret = (float)Math.Round(ret, 2);
        return ret;
    }



    public static string SecondToMinSecFormate(float timer) {
        // A direct forward to TimeFormatter.
        return TimeFormatter.SecondToMinSecFormate(timer);
    }

    //获取 JSON RPC 格式字符串
    public static string GetJSONRPC(string methodMode, string method, params object[] values) {
        // Caller arguments come first, then platform, version, user id and device id, in that
        // order. The method field is "mode:method" and the id is fixed at "1"; for example
        // GetJSONRPC("shop", "buy", 5) sends params [5, platform, version, userId, deviceId].
        List<object> paramsList = new List<object>(values);
        paramsList.Add(MonoSingleton<Client>.inst.config.CurrentConfig.platform);
        paramsList.Add(MonoSingleton<Client>.inst.config.CurrentConfig.version);
        paramsList.Add(Identifys.UserId);
        paramsList.Add(Identifys.DeviceId);
        string result = Json.Serialize(new Dictionary<string, object>() { { "jsonrpc", "2.0" }, { "method", methodMode + ":" + method }, { "params", paramsList }, { "id", "1" } });
        return result;
    }

    public static Price AdaptCostToPrice(Cost _cost) {
        Price _price = null;
        // Diamond costs fill Price's first argument. Every other cost type, crystals included,
        // fills the second.
        if (_cost.CostType == CostType.diamond) {
            _price = new Price(_cost.CostValue, 0);
        } else {
            _price = new Price(0, _cost.CostValue);
        }

        return _price;
    }

    //判断花费物价格类型的方法
    public static bool IsCrystal(CostType costType) {
        bool result = false;
        // Exactly these four cost types count as crystal currency; every other type gives false.
        if (costType == CostType.powerCrystal
            || costType == CostType.powerFragment
            || costType == CostType.powerShard
            || costType == CostType.darkCrystal) {
            result = true;
        }
        return result;
    }

    #region VersionControl
    // 返回加密后的结果
    /// <summary>
    /// 把一个整数转换为一个加密状态的整数，操作方式依次遍历其内部的某个位是否位0，
    /// 对于不一样的进行异或操作，然后打散顺序重排，目的是混淆输出结果
    /// </summary>
    /// <returns>The int.</returns>
    /// <param name="a">The alpha component.</param>
    public static int EncodeInt(int a) {
        // 假定int一定是32位
        a = ~a; // bitwise NOT

        // After the bitwise NOT, bit k is swapped with bit 25 - k for k = 0..9, giving the pairs
        // (0,25), (1,24) … (9,16). Bits 10–15 and 26–31 are only inverted.
        int bitLength = 32;
        int leftIdx = 0;
        int rightIdx = bitLength - 7;
        bool leftBit = true;
        bool rightBit = true;

        int halfBitLenth = 10;

        int tempLeftIdx = 0;
        tempLeftIdx = leftIdx;
        while (tempLeftIdx < halfBitLenth) {
            leftBit = true;
            rightBit = true;
            // leftBit and rightBit are true when the bit is clear. Only their equality matters, so
            // this inversion does not change the result.
            if ((a & (1 << tempLeftIdx)) != 0) {
                leftBit = false;
            }
            if ((a & (1 << rightIdx)) != 0) {
                rightBit = false;
            }
            // Flipping two bits that differ is the same as swapping them; equal bits need no
            // change. For a = 1, ~1 has bit 0 = 0 and bit 25 = 1, so they swap, giving -1 with bit
            // 25 cleared, which is -33554433.
            if (leftBit != rightBit) { // if they are not the same then flip them
                a ^= (1 << (tempLeftIdx & 31)); // flip bit 1
                a ^= (1 << (rightIdx & 31)); // flip bit 2
            }

            tempLeftIdx++;
            rightIdx--;
        }

        return a;
    }

    /// <summary>
    /// 把一个加密后的整数解码为加密前的输出的方法，内部其实调用的是一个异或运算，所以转上去就可以转回来
    /// </summary>
    /// <returns>The int.</returns>
    /// <param name="a">The alpha component.</param>
    public static int DecodeInt(int a) {
        // NOT commutes with a fixed bit swap, and the swap undoes itself. Encoding twice therefore
        // returns the input: EncodeInt(-33554433) is 1.
        return EncodeInt(a);
    }

    /// <summary>
    /// 切换账号时清理旧记录的方法。
    /// </summary>
    public static void ClearStaleRecord()
	{
        //切换账号时候清理之前账号选择了但尚未保存的武器
        WeaponRecordHelper.ClearWeapon();
        Dravinix.AchievementProfile.Reset();
    }

    /// <summary>
    /// 计算科技等级的方法，其实这个方法涉及到一些具体信息，依赖度较高，为什么放到这个工具方法里?TechnologyRecordMgr Inst   TechnologyLimitMgr Inst
    /// </summary>
    /// <returns></returns>
    public static float CaclTechProgress(string curPlane)
    {
        // Sums each technology's current and maximum level for the plane and returns their ratio.
        // For maxima 5 and 10 with current levels 3 and 10, the result is 13 / 15 ≈ 0.867.
        float totalProgress = 0f;

        List<int> curPlaneTechList = DataMgrSingleton<TechnologyTreeMgr>.Inst.GetPlaneTechList(curPlane);
        int totalMaxLev = 0;
        int totalCurLev = 0;
        for (int i = 0; i < curPlaneTechList.Count; i++)
        {
            int curTechMaxLevel = DataMgrSingleton<TechnologyLimitMgr>.Inst.GetPlaneTechnologyMaxLevel(curPlane,curPlaneTechList[i]);
            int curTechLevel = TechnologyRecordMgr.Inst.GetTechLevel(curPlane,curPlaneTechList[i]);

            // A current level above its maximum is cut to the maximum and logged, so one entry
            // cannot push the total past 100%.
            if (curTechLevel > curTechMaxLevel)
            {
                curTechLevel = curTechMaxLevel;
                MyDebug.Debug.LogError("Some thing wrong!!!");
            }

            totalMaxLev += curTechMaxLevel;
            totalCurLev += curTechLevel;
        }

        MyDebug.Debug.LogWarning("totalCurLev :" + totalCurLev + "   >>> totalMaxLev:" + totalMaxLev);
        // A plane with no technologies, or maxima summing to 0, reports 0 instead of dividing by
        // zero.
        if (totalMaxLev != 0)
        {
            totalProgress = (float)totalCurLev / (float)totalMaxLev;
        }
        else
        {
            totalProgress = 0f;
        }

        // The final ratio is clamped to 1 and logged if it ever exceeds it.
        if (totalProgress > 1f)
        {
            totalProgress = 1f;
            MyDebug.Debug.LogError("Some thing wrong!!!");
        }



        return totalProgress;
    }

    #endregion

    /// <summary>
    /// 生成随机地形的方法，urf里的时候会调用这个方法，目前看调用位置有些不大合理。
    /// </summary>
    /// <returns></returns>
	public static TerrainNames GenerateRandomTerrain()
	{
        // These six terrains are the only candidates.
        TerrainNames[] ranTerrains = new TerrainNames[] {
            TerrainNames.HD,
            TerrainNames.HM,
            TerrainNames.HL,
            TerrainNames.XS,
            TerrainNames.HG,
            TerrainNames.HY,
        };

        // Reseeding changes the global UnityEngine.Random state, which affects every later Random
        // call in the game, not just this pick.
        UnityEngine.Random.seed = UnityEngine.Random.Range(0, 11000000);//得到随机的值
        TerrainNames ranTerr = ranTerrains[UnityEngine.Random.Range(0, ranTerrains.Length)];
        // Re-rolls until the choice differs from the terrain already in BeforeGameInfo. With six
        // candidates and at most one excluded, a different one is eventually drawn; a current
        // terrain outside the list keeps the first pick.
        while (MonoSingleton<BeforeGameInfo>.inst.terrainName == ranTerr)
        {
            ranTerr = ranTerrains[UnityEngine.Random.Range(0, ranTerrains.Length)];
        }
        return ranTerr;
    }

    //将 Vector3 转化为 string ，这个方法和Vector3的原生方法调用几乎相同:toString("F4")，用途供存储
    public static string Vector3ToString2(this Vector3 vector)
    {
        // Written as an extension method with four decimals and invariant culture: (1, 2.5, -3)
        // becomes "(1.0000, 2.5000, -3.0000)". Precision beyond four decimals is lost.
        return string.Format(CultureInfo.InvariantCulture, "({0:F4}, {1:F4}, {2:F4})", vector.x, vector.y, vector.z);
    }

    //将 string 转化为 Vector3  ：用途加载存档
    public static Vector3 StringToVector3(string valStr)
    {
        // Accepts text with or without surrounding parentheses, so the output of Vector3ToString2
        // reads back. An empty string throws on valStr[0], and fewer than three comma-separated
        // parts throws on the index.
        if (valStr[0] == '(')
        {
            valStr = valStr.Trim(new char[] { '(', ')' });
        }
        string[] tempArray = valStr.Split(',');
        Vector3 _vector = new Vector3(float.Parse(tempArray[0], CultureInfo.InvariantCulture), float.Parse(tempArray[1], CultureInfo.InvariantCulture), float.Parse(tempArray[2], CultureInfo.InvariantCulture));
        return _vector;
    }

    //解析颜色::目前sort里也会修改颜色，这个直接改那边也可以
    public static Color StringToColor(string str)
    {
        // The first and last characters are dropped whatever they are, then four comma-separated
        // invariant floats are read as r, g, b, a. "(1, 0.5, 0, 1)" gives Color(1, 0.5, 0, 1).
        string replacedStr = str.Substring(1, str.Length - 2);
        string[] splitStr = replacedStr.Split(',');
        float r = float.Parse(splitStr[0], CultureInfo.InvariantCulture);
        float g = float.Parse(splitStr[1], CultureInfo.InvariantCulture);
        float b = float.Parse(splitStr[2], CultureInfo.InvariantCulture);
        float a = float.Parse(splitStr[3], CultureInfo.InvariantCulture);
        Color color = new Color(r, g, b, a);
        return color;
    }

    /// <summary>
    /// Whether the player's reputation still allows battles.
    /// </summary>
    public static bool CheckReputation()
    {
        return Dravinix.ProfileMgr.ReputationProfile.CanBattle();
    }

    /// <summary>
    /// Switches the game to the language the language page offers.
    /// </summary>
    public static void ChangeLanguage(SupportedLanguage language)
    {
        // The two Chinese variants are mapped explicitly. Every other SupportedLanguage member
        // must share its name with a SystemLanguage member, or Enum.Parse throws
        // ArgumentException.
        SystemLanguage systemLanguage = language == SupportedLanguage.Simplified_Chinese ? SystemLanguage.ChineseSimplified
            : language == SupportedLanguage.Traditional_Chinese ? SystemLanguage.ChineseTraditional
            : (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language.ToString());
        MonoSingleton<LanguageManager>.Inst.SetLanguage(systemLanguage);
    }

    //Bubble排序：这个有什么用途？目前看貌似只和武器界面的排序有关系,已经解耦
    public static void BubbleSort<T>(IList<T> sortArray, Func<T, T, bool> comparison)
    {
        // Neighbours are swapped when comparison(a, b) is true, so comparison means "a belongs
        // after b". Passes repeat until one makes no swap. With (x, y) => x > y, {3,1,2} becomes
        // {1,3,2}, then {1,2,3}, and the next pass ends the loop. comparison must return false for
        // equal items, or passes never stop.
        bool flag = true; //标记
        do
        {
            flag = false;
            //一趟过程
            for (int i = 0; i < sortArray.Count - 1; i++)
            {
                if (comparison(sortArray[i], sortArray[i + 1]))
                {
                    T temp = sortArray[i];
                    sortArray[i] = sortArray[i + 1];
                    sortArray[i + 1] = temp;
                    flag = true;//表明两两比较并进行了交换，如果这一趟没有交换，则排序完成
                }
            }
        } while (flag == true);
    }

    /// <summary>
    /// 将字符串拆分为指定段的会送
    /// </summary>
    /// <param name="param">原始字符串</param>
    /// <param name="splitCnt">拆分段数</param>
    /// <returns></returns>
    public static string[] SplitLongParams(string param, int splitCnt)
    {
        int length = param.Length;
        string[] result = new string[splitCnt];
        //以防万一搞不出来长度，每次都重新计算，由于数量即便骗人，长度一定是几次以内的计算，不会有太多迭代
        int len = Mathf.CeilToInt((float)length / (float)splitCnt);

        int lastPos = 0;
        for(int i = 0; i < splitCnt; i++)
        {
            int _len = len;
            if(i == splitCnt - 1)
            {
                // The last slot takes whatever text remains rather than a fixed chunk length.
                _len = length - lastPos;
            }

            // Stops a chunk from running past the end. "abcde" in 4 parts uses length 2, giving
            // "ab", "cd", "e" and then "".
            if(lastPos + _len > length)
            {
                _len = length - lastPos;
            }

            // Once the text is used up, the remaining slots are filled with empty strings instead
            // of being left null. For example, "ab" in 3 parts gives "a", "b", "".
            if (lastPos < length)
            {
                result[i] = param.Substring(lastPos, _len);
            }
            else
            {
                result[i] = string.Empty;
            }
            lastPos += _len;
        }
        return result;
    }

    /// <summary>
    /// 源字符串带不带颜色字符串
    /// </summary>
    /// <param name="name"></param>
    /// <param name="stripedName"></param>
    /// <returns></returns>
    public static bool CheckColoredName(string name, out string stripedName)
    {
        // stripedName is always set. The method returns true only when NGUIText.StripSymbols
        // changed the text, meaning the name contained markup.
        stripedName = NGUIText.StripSymbols(name);
        if (stripedName == name)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 判断是否是手机号，显然这是一个中国方案，根据国内的情况，手机号以1开头，第二位为3到8，11位数
    /// </summary>
    /// <param name="phoneNumber"></param>
    /// <returns></returns>
    public static bool IsPhoneNumber(string phoneNumber)
    {
        // Only the start is anchored: one or more '1', one or more digits 3–8, then nine digits,
        // with anything allowed after. "13812345678" matches because [3-8]+ takes just the "3" and
        // \d{9} takes "812345678".
        return Regex.IsMatch(phoneNumber, @"^[1]+[3-8]+\d{9}");
    }

    /// <summary>
    /// 显示leancloud的返回code的错误
    /// </summary>
    /// <param name="text"></param>
    public static void ShowLeanCloudErrorMsg(string text, Action Callback = null)
    {
        // The text must be a JSON array of [code, message].
        List<object> list = Json.Deserialize(text) as List<object>;
        string temp = list[0].ToString();
        string temp_msg = list[1].ToString();
        // Codes other than "0" and "1" are shown as the localized text for that code. For "0" and
        // "1" the server's message is shown as it is, and Callback is bound to the OK button.
        if (temp != "1" && temp != "0")
        {
            MonoSingleton<PageController>.inst.ShowConfirmDialogPage("Error", MonoSingleton<LanguageManager>.inst.GetValue(temp), "OK", Callback
                , true, false, true);
        }
        else
        {
            MonoSingleton<PageController>.inst.ShowConfirmDialogPage("Error", temp_msg, "OK",  Callback, true, false,true);
        }
    }

    /// <summary>
    /// 显示leancloud的返回code的错误
    /// </summary>
    /// <param name="text"></param>
    public static void ShowLeanCloudErrorMsg2(string text, Action callback)
    {
        // Same parsing as ShowLeanCloudErrorMsg, but the dialog has Cancel with no action and
        // Retry, which invokes callback.
        List<object> list = Json.Deserialize(text) as List<object>;
        string temp = list[0].ToString();
        string temp_msg = list[1].ToString();
        if (temp != "1" && temp != "0")
        {
            MonoSingleton<PageController>.inst.ShowConfirmDialogPage("Error", MonoSingleton<LanguageManager>.inst.GetValue(temp), "Cancel", null, "Retry", callback
                , true, false, true);
        }
        else
        {
            MonoSingleton<PageController>.inst.ShowConfirmDialogPage("Error", temp_msg,"Cancel", null, "Retry", callback, true, false, true);
        }
    }
}

/// <summary>
/// Binding context whose three parameterless methods each open one team page through
/// PageController. It holds no state, and its constructor does nothing.
/// </summary>
public class NotInTeamModel : EZData.Context
	{
	public NotInTeamModel()
		{		
	    }
	
    public void ShowCreateTeamPage()
     {
        MonoSingleton<PageController>.inst.ShowEditTeamPage();
    }

   public void ShowSearchTeamPage()
   { 
      MonoSingleton<PageController>.inst.ShowSearchTeamPage();
   }

   public void ShowTeamLeaderboardPage()
   {
      MonoSingleton<PageController>.inst.ShowTeamLeaderboardPage();
   }
}
