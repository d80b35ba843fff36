using GameFramework;

using XLua;

namespace Dravinix
{
    /// <summary>
    /// 战机等级的限制
    /// </summary>
    [Hotfix]
    public class TechnologyLimit
    {
        int id;
        int planeId;
        int maxLevel;


        /// <summary>
        /// Each entry caps the technology level of one plane at maxLevel.
        /// </summary>
        public TechnologyLimit(int id,int planeId, int maxLevel)
        {
            this.id = id;
            this.planeId = planeId;
            this.maxLevel = maxLevel;
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public int Id
        {
            // Fields are set only by the constructor, so a limit cannot change after loading.
            get { return id; }
        }

        /// <summary>
        /// Gets the plane identifier.
        /// </summary>
        /// <value>The plane identifier.</value>
        public int PlaneId
        {
            get { return planeId; }
        }

        /// <summary>
        /// Gets the max level.
        /// </summary>
        /// <value>The max level.</value>
        public int MaxLevel
        {
            // Callers should treat this as the highest level allowed for PlaneId.
            get { return maxLevel; }
        }

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
}


/*
 * 
 * 战机的科技限制是
科技 战机限制表
Key planeID maxLv
*/
