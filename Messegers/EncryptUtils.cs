/*
 * Hashes a string's UTF-8 bytes and returns the digest as hex: MD5 as 32 lowercase digits, SHA-1
 * as 40 uppercase digits.
 */
using System.Security.Cryptography;
using System;
using System.Text;

public static class EncryptUtils
{
    /// <summary>
    /// 计算指定字符串的MD5散列值，并返回计算的结果。
    /// </summary>
    /// <param name="strToEncrypt">需要计算MD5散列值的字符串。</param>
    /// <returns>返回计算的结果。</returns>
    public static string Md5(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] result = md5.ComputeHash(bytes);

        string md5String = "";
        foreach (byte b in result)
        {
            // Convert.ToString with base 16 drops leading zeros, so 15 gives "f", and padding
            // restores it to "0f".
            md5String += Convert.ToString(b, 16).PadLeft(2, '0');
        }
        md5String = md5String.PadLeft(32, '0');

        return md5String;
    }

    /// <summary>
    /// 计算指定字符串的SHA1散列值，并返回计算的结果。
    /// </summary>
    /// <param name="strToEncrypt">需要计算SHA1散列值的字符串。</param>
    /// <returns>返回计算的结果。</returns>
    public static string Sha1(string strToEncrypt)
    {
        UTF8Encoding encoding = new UTF8Encoding();

        byte[] bytes = encoding.GetBytes(strToEncrypt);

        SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
        byte[] result = sha1.ComputeHash(bytes);

        // BitConverter writes "AB-CD-..." in uppercase, and removing the dashes leaves the plain
        // digest.
        return BitConverter.ToString(result).Replace("-", "");
    }
}
