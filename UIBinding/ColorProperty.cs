/*
 * A Property<Color> made with or without a starting color.
 */
using UnityEngine;
namespace UIBinding
{
	public class ColorProperty : Property<Color>
	{
		public ColorProperty ()
		{
		}
		public ColorProperty (Color value) : base (value)
		{
		}
	}
}
