// Stand-in for Unity's UnityEngine.Font: a font asset (glyphs are not rasterised here).
namespace UnityEngine
{
	public class Font : Object
	{
		// Puts the characters into the font texture: there is no font texture here.
		public void RequestCharactersInTexture(string characters, int size) { }
	}
}
