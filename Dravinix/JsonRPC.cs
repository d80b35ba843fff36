/*
 * Builds outgoing JSON-RPC 2.0 request strings and dispatches incoming ones onto a model object by
 * reflection. ConstructJSONRPC wraps the caller's values with the user id, device id and a time,
 * serializes the envelope with MiniJSON and DES-encrypts it when the game config asks.
 * ParseJSONRPC undoes that optional encryption with the same config flag and key, checks the
 * envelope and calls the model's public method named by "method". Every failure is sent to Bugly
 * and shown in a blocking error dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Json Rpc协议相关实体类及静态方法
/// </summary>
public class JsonRPC
{
    public static string ConstructJSONRPC(string method,double time, params object[] values)
    {
        List<object> parameters = new List<object>();
        // The values array goes in as one element, so params ends up as [values[], userId,
        // deviceId, time] rather than a flat list.
        parameters.Add(values);
        // add authority 
        parameters.Add(Identifys.UserId);
        // add device verify identftf
        parameters.Add(Identifys.DeviceId);
        parameters.Add(time);

        // The id is a random int from 0 to 9999998, since Random.Range excludes its int maximum;
        // nothing here matches replies against it.
        var dict = new Dictionary<string, object>
        {
            { "jsonrpc", "2.0" },
            { "method", method },
            { "params", parameters },
            { "id", UnityEngine.Random.Range(0,9999999) }
        };

        string json = MiniJSON.Json.Serialize(dict);

        if (MonoSingleton<GameConfigManager>.inst.Config.encrypt)
        {
            json = DESEncryption.Encrypt(json, MonoSingleton<GameConfigManager>.inst.Config.privateKey);
        }

        return json;
    }

    public static bool ParseJSONRPC(object model, string json)
    {
        bool result = false;

        if (MonoSingleton<GameConfigManager>.inst.Config.encrypt)
        {
            json = DESEncryption.Decrypt(json, MonoSingleton<GameConfigManager>.inst.Config.privateKey);
        }

        MyDebug.Debug.Log(json);
        // A top-level JSON array or scalar also ends up null here, because only an object casts to
        // this dictionary type.
        Dictionary<string, object> dict = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;

       

        if (dict == null)
        {
            Bugly.LogException(new JSONRPCException("Parse JSONRPC ERROR(1555)"), json);
            DiaplayErrorDialog("Parse JSONRPC ERROR(1555)");
            return result;
        }
        
        // The id member is not checked, so a message without one is still dispatched.
        if (dict.ContainsKey("jsonrpc") && dict["jsonrpc"].ToString().Equals("2.0")
            && dict.ContainsKey("method") && dict.ContainsKey("params"))
        {
            string method = dict["method"].ToString();
            var parameter = dict["params"]; // is an object or array

            // GetMethod finds only public methods by exact, case-sensitive name, and throws
            // AmbiguousMatchException if the name is overloaded.
            var mi = model.GetType().GetMethod(method);

           

            // The whole params value is passed as the only argument, so the target must take a
            // single parameter that can hold a list or dictionary. Exceptions thrown inside it
            // surface as TargetInvocationException.
            if (mi != null)
            {
                // invoke 
                mi.Invoke(model, new object[]{ parameter });
            }
            else
            {
                Bugly.LogException(new JSONRPCException("No Such Method"), json);
                DiaplayErrorDialog("No Such Method(1556)");
            }

            // True means the envelope was well formed, even when no method matched.
            result = true;
        }
        else
        {
            Bugly.LogException(new JSONRPCException("Parse JSONRPC ERROR(1557)"), json);
            DiaplayErrorDialog("Parse JSONRPC ERROR(1557)");
        }
        


        return result;
    }
    

    public static void DiaplayErrorDialog(string msg)
    {
        ConfirmDialogPage.Show("Error", msg, "Ok", null,false,iTween.Hash("block",true), true, false);        
    }

}
