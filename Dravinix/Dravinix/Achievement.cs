/*
 * Holds one achievement record loaded from config: its id, grouping tag, condition and reward,
 * plus a ToString that prints all four.
 */
using XLua;

using UnityEngine;

namespace Dravinix
{
    [Hotfix]
	public class Achievement
	{
        public int id;
        public string tag;
        public int condition;
        public int reward;
        public Achievement()
		{
		}

        public override string ToString() {
            return string.Format("[Achievement: id={0}, tag={1}, condition={2}, reward={3}]", id, tag, condition, reward);
        }
    }
}
