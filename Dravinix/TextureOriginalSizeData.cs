using UnityEngine;

/// <summary>
/// MOrigin数据配置表
/// </summary>
[CreateAssetMenu(fileName = "TextureOriginalSizeData.asset", menuName = "TextureOriginalSizeData", order = 0x834)]
public class TextureOriginalSizeData : ScriptableObject
{
	/// <summary>
	/// Mdata
	/// </summary>
	public StringVector2Dictionary Data;

	/// <summary>
	/// 获取MITextureM
	/// </summary>
	/// <returns>The size.</returns>
	/// <param name="textureName">Texture name.</param>
	public Vector2 GetSize(string textureName)
	{
		// Lookups are upper-cased, so keys in Data must be stored in upper case to match.
		textureName = textureName.ToUpper();
		// Unknown names return Vector2.zero rather than throwing.
		return Data.ContainsKey(textureName) ? Data[textureName] : Vector2.zero;
	}
}
