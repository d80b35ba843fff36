/*
 * Stores a three-level jagged int array in a ScriptableObject as nested serializable wrapper
 * classes, since Unity does not serialize jagged arrays directly. GetTArrays builds fresh arrays
 * copied element by element, so editing the result leaves the asset untouched, and SetTArrays
 * rebuilds every wrapper from its input. A null at any level throws in either direction.
 */
using UnityEngine;

[System.Serializable]
public class TArray1
{
	public TArray2[] tArray2;
}

[System.Serializable]
public class TArray2
{
	public int[] tArray3;
}

public class TriangleArray : ScriptableObject 
{
	public TArray1[] tArray;
	
	public int[][][] GetTArrays()
	{
		int[][][]indices = new int[tArray.Length][][];
		
		for (int i = 0; i < tArray.Length; i++)
        {
			int[][]tmp1 = new int[tArray[i].tArray2.Length][];
			for (int j=0;j<tmp1.Length;j++)
            {
				int[] tmp2 = new int[tArray[i].tArray2[j].tArray3.Length];
				for (int k = 0; k < tmp2.Length; k++)
                {
					tmp2[k] = tArray[i].tArray2[j].tArray3[k];
				}
				tmp1[j] = tmp2;
			}	
            indices[i] = tmp1;
		}
		return indices;
		
	}
	public void SetTArrays(int[][][]indices)
	{
		tArray = new TArray1[indices.Length];
		for (int i = 0; i < indices.Length; i++)
        {
			tArray[i] = new TArray1();
			tArray[i].tArray2 = new TArray2[indices[i].Length];
            for (int j = 0; j < indices[i].Length; j++)
            {
				tArray[i].tArray2[j] = new TArray2();
                tArray[i].tArray2[j].tArray3 = new int[indices[i][j].Length];
				for (int k = 0; k < indices[i][j].Length; k++)
                {
					tArray[i].tArray2[j].tArray3[k] = indices[i][j][k];
				}
			}
		}
	}
}
