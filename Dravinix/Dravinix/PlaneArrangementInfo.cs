using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// A plane shown on the airport apron: which plane and coat, whose it is, and where the
    /// arrangement puts it.
    /// </summary>
    public class PlaneArrangementInfo
    {
        public int planeId;
        public int coatId;
        public int playerId;
        public string playerAlias;
        public TeamTitleEnum teamTitle;
        public string teamAvatar;
        public int arrangeIdx;
        public Vector3 position;

        public int SortWeight { get; private set; }

        /// <summary>
        /// Smaller planes come first, as the arrangement's rows need; among planes of one size
        /// the higher team title comes first.
        /// </summary>
        public void InitSortWeight()
        {
            SortWeight = (4 - AirportPlanesArrangement.GetPlaneOccupyCeil(planeId)) * 10 + (int)teamTitle;
        }
    }
}
