/*
 * Reads the first size bytes of a file, or fewer if the file is shorter, and returns them.
 */
using UnityEngine;
using System.IO;

public class rawReader
{
    public static byte[] readFile(string fileName , int size)
    {
        byte[] fileData = null;

        FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        BinaryReader br = new BinaryReader(fs);

        fileData = br.ReadBytes(size);

        br.Close();
        fs.Close();

        return fileData;
    }
}
