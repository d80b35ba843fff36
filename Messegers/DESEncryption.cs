/*
 * Encrypts and decrypts with DES in CBC mode with PKCS7 padding, turning text into uppercase hex
 * and back. The string overloads convert between UTF-8 text and bytes. The key-string overloads
 * derive eight key bytes. Both directions end in the same CryptoStream routine over a
 * MemoryStream, so a string encrypted here decrypts with the same key string.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

/// <summary>
/// DES加密算法
/// </summary>
public class DESEncryption
{
    /// <summary>
    /// DES加密方法
    /// </summary>
    /// <param name="data">被操作的数据</param>
    /// <param name="key">相同的密钥文本</param>
    /// <returns>加密后的十六进制字符串</returns>
    public static string Encrypt(string data, string key)
    {
        // Null or empty input is returned as it is, so Decrypt of that result gives it back
        // unchanged too.
        if (string.IsNullOrEmpty(data)) return data;

        byte[] data_byte = Encoding.UTF8.GetBytes(data);

        byte[] dataByteArray = Encrypt(data_byte, key);

        StringBuilder ret = new StringBuilder();
        foreach (var b in dataByteArray)
        {
            // Writes two uppercase hex digits per byte, which Decrypt reads back in pairs.
            ret.AppendFormat("{0:X2}", b);
        }

        return ret.ToString();
    }

    public static byte[] Encrypt(byte[] dataByteArray, string key)
    {
        // Pads with '0' or cuts to eight characters, so "abc" becomes "abc00000". The key must be
        // ASCII so that eight characters give the eight bytes DES requires.
        byte[] usKey = Encoding.UTF8.GetBytes(key.PadRight(8, '0').Substring(0, 8));
        byte[] usIv = usKey;

        return Encrypt(dataByteArray, usKey, usIv);
    }

    public static byte[] Encrypt(byte[] data, byte[] key, byte[] iv)
    {
        DESCryptoServiceProvider desObj = new DESCryptoServiceProvider() { Mode = CipherMode.CBC, Key = key, IV = iv, Padding = PaddingMode.PKCS7 };

        using (MemoryStream memStr = new MemoryStream())
        {
            //创建一个加密方法
            using (CryptoStream crpytStreamObj = new CryptoStream(memStr, desObj.CreateEncryptor(), CryptoStreamMode.Write))
            {
                crpytStreamObj.Write(data, 0, data.Length); //参数1==被操作的数组，参数2==起始位置 ，参数3==加密长度
                // FlushFinalBlock writes the PKCS7 padding block before the memory stream is read,
                // so the output length is always a multiple of eight bytes.
                crpytStreamObj.FlushFinalBlock();
            }

            return memStr.ToArray();
        }
    }

    public static string Decrypt(string data, string key)
    {
        if (string.IsNullOrEmpty(data)) return data;

        // An odd-length string drops its last character, and a pair that is not hex makes Convert
        // throw.
        byte[] CnvObj = new byte[data.Length / 2];

        for (int i = 0; i < data.Length / 2; i++)
        {
            int j = Convert.ToInt32(data.Substring(i * 2, 2), 16);
            CnvObj[i] = (byte)j;
        }

        return Encoding.UTF8.GetString(Decrypt(CnvObj, key));
    }

    public static byte[] Decrypt(byte[] dataByteArray, string key)
    {
        byte[] usKey = Encoding.UTF8.GetBytes(key.PadRight(8, '0').Substring(0, 8));
        byte[] usIv = usKey;

        return Decrypt(dataByteArray, usKey, usIv);
    }

    public static byte[] Decrypt(byte[] data, byte[] key, byte[] iv)
    {
        DESCryptoServiceProvider desObj = new DESCryptoServiceProvider() { Mode = CipherMode.CBC, Key = key, IV = iv, Padding = PaddingMode.PKCS7 };

        using (MemoryStream memStr = new MemoryStream())
        {
            //创建一个解密方法
            using (CryptoStream crpytStreamObj = new CryptoStream(memStr, desObj.CreateDecryptor(), CryptoStreamMode.Write))
            {
                crpytStreamObj.Write(data, 0, data.Length); //参数1==被操作的数组，参数2==起始位置 ，参数3==解密长度
                crpytStreamObj.FlushFinalBlock();
            }

            return memStr.ToArray();
        }
    }
}
