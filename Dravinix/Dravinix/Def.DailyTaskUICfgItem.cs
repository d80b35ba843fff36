using UnityEngine;

using XLua;

namespace Dravinix
{
    // 配置文件中的单个配置项
    [Hotfix]
    public class DailyTaskUICfgItem
    {
        /// <summary>
        /// Task跳转ID  -1则不跳转
        /// </summary>
        public int redirect;
    }
}
