/*
 * Data for one score box: its config id and claimed flag, where 0 means unclaimed.
 */
using System.Runtime.CompilerServices;
using XLua;

namespace Dravinix
{
    [Hotfix]
    public class ScoreBoxRecordDetail
    {
        public int id;
        public int recieve;

        public override string ToString() => 
            DataUtil.ToString(this);
    }
}
