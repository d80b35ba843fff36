/*
 * Hashes a file's contents with SHA-1 or MD5 and returns the digest as upper-case hex without
 * separators. A missing file gives an empty string.
 */
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

public class FileHashUtils
{
    public enum HashMethod { SHA1, MD5 }
    public static string MD5File(string fileName)
    {
        return HashFile(fileName, HashMethod.MD5);
    }
    public static string SHA1File(string fileName)
    {
        return HashFile(fileName, HashMethod.SHA1);
    }
    static string HashFile(string fileName, HashMethod hashMethod)
    {
        // Callers such as FileAssetUtils treat the empty string as "no local copy".
        if (!File.Exists(fileName))
        {
            return string.Empty;
        }

        FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        byte[] hashData = HashData(fs, hashMethod);
        fs.Close();
        return ByteArrayToHexString(hashData);
    }

    static byte[] HashData(Stream stream, HashMethod hashMethod)
    {
        if (hashMethod == HashMethod.SHA1)
        {
            SHA1CryptoServiceProvider SHA = new SHA1CryptoServiceProvider();
            return SHA.ComputeHash(stream);
        }
        else if (hashMethod == HashMethod.MD5)
        {
            MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
            return MD5.ComputeHash(stream);
        }
        else
        {
            return null;
        }
    }

    static string ByteArrayToHexString(byte[] buf)
    {
        // BitConverter yields "AB-CD-..."; removing the dashes gives "ABCD...".
        return System.BitConverter.ToString(buf).Replace("-", string.Empty);
    }
}
