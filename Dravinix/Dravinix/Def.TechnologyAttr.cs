/*
 * Groups one technology's id with its list of per-parameter level tables; ToString serializes that
 * list with MiniJSON for debugging.
 */
using System;
using System.Collections.Generic;
using GameFramework;

using XLua;
using MiniJSON;
namespace Dravinix
{
    /// <summary>
    /// 战机的 科技 属性列表
    /// </summary>
    [Hotfix]
	public class TechnologyAttr
	{

        public TechnologyAttr(int id,List<TechnologyPara> dataList){
            this.Id = id;
            // The list is kept as passed in, so a null list stays null.
            this.DataList = dataList;
        }

        public int Id{get;private set;}//属性唯一id
        public List<TechnologyPara> DataList{get;private set;}//具体属性列表

        /// <summary>
        /// ToString Test
        /// </summary>
        /// <returns>The <see cref="System.String"/>.</returns>
        public override string ToString()
        {
            return string.Format("[TechnologyAttr: id={0}, dataList={1}]", Id,Json.Serialize(DataList));
        }
	}
}
