/*
 * Lets Lua code drive Java objects on Android through xLua bindings generated for this static
 * class, with one extension method per result or field type for calling methods, reading fields
 * and writing fields. Every Call method first rewrites boxed Int64 arguments to Int32. It then
 * forwards to the static or the instance form of Unity's generic AndroidJavaObject call, chosen by
 * its isStatic flag. Get and Set methods forward the same way but take no argument list, so they
 * convert nothing. Two helpers turn a Java byte array into hex text through a Java Hex encoder,
 * and one wraps a stream's bytes in a new ByteArrayInputStream.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

/// <summary>
/// The attribute makes xLua generate bindings, so Lua scripts can call these extension methods on
/// AndroidJavaObject values.
/// </summary>
[LuaCallCSharp]
public static class AndroidJavaObjectExtensions
{

    #region Call##

    /// <summary>
    /// Rewrites the argument array in place and returns that same array, so a caller that passed an
    /// existing array sees its Int64 entries replaced. Only elements whose runtime type is exactly
    /// Int64 change; ints, floats, strings and Java objects pass through untouched. Convert.ToInt32
    /// throws OverflowException outside the Int32 range, so 5L becomes 5 while 3000000000L fails
    /// before any Java call is made.
    /// </summary>
    private static object[] ConverInt64ToInt32(params object[] args)
    {
        // When no arguments follow isStatic, params supplies an empty array, the loop does
        // nothing, and a parameterless Java method is looked up.
        for (int i = 0; i < args.Length; i++)
        {
            // Every Int64 becomes an int here, so a Java method whose parameter is declared long
            // receives an int argument when called through these helpers.
            if (args[i] is Int64)
            {
                args[i] = Convert.ToInt32(args[i]);
            }
        }
        return args;   
    }

    /// <summary>
    /// All Call methods follow this pattern. When isStatic is true, CallStatic calls a static
    /// method on the object's Java class; when false, Call calls an instance method. The generic
    /// type argument sets the Java return type Unity looks for. The conversion must come first so
    /// that the argument types seen by the Java method lookup are already Int32.
    /// </summary>
    public static AndroidJavaObject CallAndroidJavaObject(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<AndroidJavaObject>(method, args) : obj.Call<AndroidJavaObject>(method, args);
    }

    public static AndroidJavaClass CallAndroidJavaClass(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<AndroidJavaClass>(method, args) : obj.Call<AndroidJavaClass>(method, args);
    }
    public static int CallInt(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<int>(method, args) : obj.Call<int>(method, args);
    }

    public static bool CallBoolean(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<bool>(method, args) : obj.Call<bool>(method, args);
    }
    public static byte CallByte(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<byte>(method, args) : obj.Call<byte>(method, args);
    }

    public static short CallShort(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<short>(method, args) : obj.Call<short>(method, args);
    }

    /// <summary>
    /// Only the arguments are narrowed; the return value is read as a full 64-bit Java long.
    /// </summary>
    public static long CallLong(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<long>(method, args) : obj.Call<long>(method, args);
    }

    public static float CallFloat(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<float>(method, args) : obj.Call<float>(method, args);
    }

    public static double CallDouble(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<double>(method, args) : obj.Call<double>(method, args);
    }

    public static string CallString(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<string>(method, args) : obj.Call<string>(method, args);
    }

    /// <summary>
    /// The array variants differ from the scalar ones only in the generic type, which selects a
    /// Java array return type for the lookup.
    /// </summary>
    public static AndroidJavaObject[] CallAndroidJavaObjectArray(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<AndroidJavaObject[]>(method, args) : obj.Call<AndroidJavaObject[]>(method, args);
    }

    public static AndroidJavaClass[] CallAndroidJavaClassArray(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<AndroidJavaClass[]>(method, args) : obj.Call<AndroidJavaClass[]>(method, args);
    }
    public static int[] CallIntArray(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<int[]>(method, args) : obj.Call<int[]>(method, args);
    }

    public static bool[] CallBooleanArray(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<bool[]>(method, args) : obj.Call<bool[]>(method, args);
    }
    public static byte[] CallByteArray(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<byte[]>(method, args) : obj.Call<byte[]>(method, args);
    }

    /// <summary>
    /// Calls a method that returns byte[] and renders the bytes as hexadecimal text, two lowercase
    /// digits per byte in order, so bytes {0x0F, 0xA0} yield "0fa0". The class
    /// org.apache.commons.codec.binary.Hex must be available to the app's Java runtime for this to
    /// work.
    /// </summary>
    public static string CallByteArrayToString(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        byte[] ByteArrayValue = isStatic ? obj.CallStatic<byte[]>(method, args) : obj.Call<byte[]>(method, args);
        AndroidJavaClass hexClass = new AndroidJavaClass("org.apache.commons.codec.binary.Hex");
        // encodeHex returns a char[]. It is passed to the java.lang.String constructor that takes
        // char[], so that toString can return a managed string.
        AndroidJavaObject javaString = new AndroidJavaObject("java/lang/String", hexClass.CallStatic<char[]>("encodeHex", ByteArrayValue));
        return javaString.Call<string>("toString");
    }

    public static short[] CallShortArray(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<short[]>(method, args) : obj.Call<short[]>(method, args);
    }

    public static long[] CallLongAray(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<long[]>(method, args) : obj.Call<long[]>(method, args);
    }

    public static float[] CallFloatArray(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<float[]>(method, args) : obj.Call<float[]>(method, args);
    }

    public static double[] CallDoubleArray(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<double[]>(method, args) : obj.Call<double[]>(method, args);
    }

    public static string[] CallStringArray(this AndroidJavaObject obj, string method, bool isStatic, params object[] args)
    {
        args = ConverInt64ToInt32(args);
        return isStatic ? obj.CallStatic<string[]>(method, args) : obj.Call<string[]>(method, args);
    }
    #endregion

    #region Get##
    /// <summary>
    /// All Get methods follow this pattern. isStatic defaults to false, so leaving it out reads an
    /// instance field, while true reads a static field of the object's class. The generic type must
    /// match the Java field's declared type, because it sets the field signature Unity looks up.
    /// </summary>
    public static AndroidJavaObject GetAndroidJavaObject(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<AndroidJavaObject>(fieldName) : obj.Get<AndroidJavaObject>(fieldName);
    }

    public static AndroidJavaClass GetAndroidJavaClass(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<AndroidJavaClass>(fieldName) : obj.Get<AndroidJavaClass>(fieldName);
    }
    public static int GetInt(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<int>(fieldName) : obj.Get<int>(fieldName);
    }

    public static bool GetBoolean(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<bool>(fieldName) : obj.Get<bool>(fieldName);
    }
    public static byte GetByte(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<byte>(fieldName) : obj.Get<byte>(fieldName);
    }

    public static short GetShort(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<short>(fieldName) : obj.Get<short>(fieldName);
    }

    public static long GetLong(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<long>(fieldName) : obj.Get<long>(fieldName);
    }

    public static float GetFloat(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<float>(fieldName) : obj.Get<float>(fieldName);
    }

    public static double GetDouble(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<double>(fieldName) : obj.Get<double>(fieldName);
    }

    public static string GetString(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<string>(fieldName) : obj.Get<string>(fieldName);
    }

    public static AndroidJavaObject[] GetAndroidJavaObjectArray(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<AndroidJavaObject[]>(fieldName) : obj.Get<AndroidJavaObject[]>(fieldName);
    }
    public static AndroidJavaClass[] GetAndroidJavaClassArray(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<AndroidJavaClass[]>(fieldName) : obj.Get<AndroidJavaClass[]>(fieldName);
    }
    public static int[] GetIntArray(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<int[]>(fieldName) : obj.Get<int[]>(fieldName);
    }

    public static bool[] GetBooleanArray(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<bool[]>(fieldName) : obj.Get<bool[]>(fieldName);
    }
    public static byte[] GetByteArray(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<byte[]>(fieldName) : obj.Get<byte[]>(fieldName);
    }

    /// <summary>
    /// Field counterpart of CallByteArrayToString: it reads a byte[] field and produces the same
    /// lowercase hex text, for example {0x01, 0xFF} gives "01ff".
    /// </summary>
    public static string GetByteArrayToString(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        byte[] ByteArrayValue = isStatic ? obj.GetStatic<byte[]>(fieldName) : obj.Get<byte[]>(fieldName);
        AndroidJavaClass hexClass = new AndroidJavaClass("org.apache.commons.codec.binary.Hex");
        AndroidJavaObject javaString = new AndroidJavaObject("java/lang/String", hexClass.CallStatic<char[]>("encodeHex", ByteArrayValue));
        return javaString.Call<string>("toString");
    }

    public static short[] GetShortArray(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<short[]>(fieldName) : obj.Get<short[]>(fieldName);
    }

    public static long[] GetLongAray(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<long[]>(fieldName) : obj.Get<long[]>(fieldName);
    }

    public static float[] GetFloatArray(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<float[]>(fieldName) : obj.Get<float[]>(fieldName);
    }

    public static double[] GetDoubleArray(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<double[]>(fieldName) : obj.Get<double[]>(fieldName);
    }

    public static string[] GetStringArray(this AndroidJavaObject obj, string fieldName, bool isStatic = false)
    {
        return isStatic ? obj.GetStatic<string[]>(fieldName) : obj.Get<string[]>(fieldName);
    }
    #endregion

    #region Set##
    /// <summary>
    /// All Set methods follow this pattern. The generic SetStatic or Set is inferred from the
    /// parameter type of val, so each overload writes a field of the matching Java type. isStatic
    /// defaults to false, which writes an instance field.
    /// </summary>
    public static void SetAndroidJavaObject(this AndroidJavaObject obj, string fieldName, AndroidJavaObject val, bool isStatic = false)
    {
        if (isStatic)
        {
            obj.SetStatic(fieldName, val);
        }
        else
        {
            obj.Set(fieldName, val);
        }
    }

    public static void SetAndroidJavClass(this AndroidJavaObject obj, string fieldName, AndroidJavaClass val, bool isStatic = false)
    {
        if (isStatic)
        {
            obj.SetStatic(fieldName, val);
        }
        else
        {
            obj.Set(fieldName, val);
        }
    }

    public static void SetInt(this AndroidJavaObject obj, string fieldName, int val, bool isStatic = false)
    {
        if (isStatic)
        {
            obj.SetStatic(fieldName, val);
        }
        else
        {
            obj.Set(fieldName, val);
        }
    }

    public static void SetBoolean(this AndroidJavaObject obj, string fieldName, bool val, bool isStatic = false)
    {
        if (isStatic)
        {
            obj.SetStatic(fieldName, val);
        }
        else
        {
            obj.Set(fieldName, val);
        }
    }
    public static void SetByte(this AndroidJavaObject obj, string fieldName, byte val, bool isStatic = false)
    {
        if (isStatic)
        {
            obj.SetStatic(fieldName, val);
        }
        else
        {
            obj.Set(fieldName, val);
        }
    }

    public static void SetShort(this AndroidJavaObject obj, string fieldName, short val, bool isStatic = false)
    {
        if (isStatic)
        {
            obj.SetStatic(fieldName, val);
        }
        else
        {
            obj.Set(fieldName, val);
        }
    }

    /// <summary>
    /// Unlike the Call methods, this value is not narrowed, so a Java long field receives the full
    /// 64-bit value.
    /// </summary>
    public static void SetLong(this AndroidJavaObject obj, string fieldName, long val, bool isStatic = false)
    {
        if (isStatic)
        {
            obj.SetStatic(fieldName, val);
        }
        else
        {
            obj.Set(fieldName, val);
        }
    }

    public static void SetFloat(this AndroidJavaObject obj, string fieldName, float val, bool isStatic = false)
    {
        if (isStatic)
        {
            obj.SetStatic(fieldName, val);
        }
        else
        {
            obj.Set(fieldName, val);
        }
    }

    public static void SetDouble(this AndroidJavaObject obj, string fieldName, double val, bool isStatic = false)
    {
        if (isStatic)
        {
            obj.SetStatic(fieldName, val);
        }
        else
        {
            obj.Set(fieldName, val);
        }
    }

    public static void SetString(this AndroidJavaObject obj, string fieldName, string val, bool isStatic = false)
    {
        if (isStatic)
        {
            obj.SetStatic(fieldName, val);
        }
        else
        {
            obj.Set(fieldName, val);
        }
    }
    #endregion

    #region 数据转换
    /// <summary>
    /// Calls the instance method toByteArray on obj, so obj must be a Java object that has that
    /// method, such as a java.io.ByteArrayOutputStream. It then builds a new ByteArrayInputStream
    /// over the returned bytes, ready to be read from the start.
    /// </summary>
    public static AndroidJavaObject GetByteArrayInputStream(this AndroidJavaObject obj)
    {
        return new AndroidJavaObject("java.io.ByteArrayInputStream", obj.CallByteArray("toByteArray", false));
    }

    /// <summary>
    /// xLua reads static List&lt;Type&gt; members marked with LuaCallCSharp as configuration and
    /// generates bindings for each listed type, so Lua can construct and use these six Unity
    /// Android interop types directly.
    /// </summary>
    [LuaCallCSharp]
    public static List<Type> LuaCallCSharp = new List<Type>() {
        typeof(AndroidJavaClass),
        typeof(AndroidJavaObject),
        typeof(AndroidJavaProxy),
        typeof(AndroidJavaRunnable),
        typeof(AndroidJNIHelper),
        typeof(AndroidJNI)
    };
    #endregion
}
