// Stand-in for Unity's UnityEngine.FontStyle.
namespace UnityEngine
{
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
}
