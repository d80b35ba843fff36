/*
 * Assigns each plane a sorted rank and a position on the runway. Planes are sorted by descending
 * SortWeight and the first is placed at the origin. Later planes fill rows of four while they are
 * size class 1, then rows of two while they are class 2 or less, then one per row, each row
 * further down negative z. Finally the whole group is shifted forward. GetPlaneOccupyCeil turns
 * the configured airport scale into a size class, and CalcPhalanxLength measures the resulting z
 * span.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dravinix
{
    public class AirportPlanesArrangement
    {
        public static float RunwayWidth
        {
            get
            {
                return 80;
            }
        }

        /// <summary>
        /// gapPerRow is the z step between class-1 rows, doubled for the larger rows; gapPerCol is
        /// the x spacing between columns.
        /// </summary>
        private static float gapPerRow = 24;
        private static float gapPerCol = 18;

        /// <summary>
        /// Higher SortWeight sorts first: comparing x=5 with y=9 returns 4, so 9 is placed ahead of
        /// 5.
        /// </summary>
        private static int ArrangementInfoComparison(PlaneArrangementInfo x, PlaneArrangementInfo y)
        {
            return y.SortWeight - x.SortWeight;
        }

        public static void ArrangementPlanes(List<PlaneArrangementInfo> planes)
        {
            if (planes == null || planes.Count < 1)
            {
                return;
            }

            // The comparison reads SortWeight, so it must be initialised before sorting.
            foreach (PlaneArrangementInfo p in planes)
                p.InitSortWeight();

            planes.Sort(ArrangementInfoComparison);

            for (int i = 0; i < planes.Count; ++i)
            {
                planes[i].arrangeIdx = i;
            }

            float curZ = 0;

            const int rowOccCeil4 = 4;
            const int rowOccCeil2 = 2;

            // A lead plane of class 2 or more adds one extra row gap, so the first class-1 row
            // lands at z -48 instead of -24.
            if (GetPlaneOccupyCeil(planes[0].planeId) > 1)
            {
                curZ -= gapPerRow;
            }

            Vector3 pos = Vector3.zero;
            if (planes.Count > 0)
            {
                planes[0].position = pos;
            }

            int idx = 1;
            int rowCount = 0;

            int ranklineCount = 0;

            // Each loop resumes at idx where the previous one stopped. A plane is placed by the
            // first loop whose size limit it fits, and order follows the sort, not the size.
            for (; idx < planes.Count; ++idx)
            {
                int planeRowOccCeil = GetPlaneOccupyCeil(planes[idx].planeId);
                if (planeRowOccCeil > 1)
                {
                    break;
                }

                // Every fourth class-1 plane opens a new row 24 further back.
                if (ranklineCount % rowOccCeil4 == 0)
                {
                    rowCount++;//前面的为第一行
                    curZ -= gapPerRow;
                }

                planes[idx].position.z = curZ;
                // With gapPerRow 24, even ranks sit 6 ahead of the row line and odd ranks 6
                // behind, so a first row reads z -18, -30, -18, -30.
                if (ranklineCount % 2 == 0)
                {
                    //侧方占用2机位 基础长度去除机身之后，还剩余的 机翼宽度
                    planes[idx].position.z += (gapPerRow*0.25f);
                }
                else
                {
                    planes[idx].position.z -= (gapPerRow*0.25f);
                }

                // The four columns are x -27, -9, 9 and 27, which are symmetric about 0.
                if (ranklineCount == 0)
                {
                    planes[idx].position.x = -gapPerCol*1.5f;
                }
                else if (ranklineCount == 1)
                {
                    planes[idx].position.x = -gapPerCol*0.5f;
                }
                else if (ranklineCount == 2)
                {
                    planes[idx].position.x = gapPerCol*0.5f;
                }
                else//rank ==3
                {
                    planes[idx].position.x = gapPerCol*1.5f;
                }

                ranklineCount++;

                if (ranklineCount >= rowOccCeil4)
                {
                    ranklineCount = 0;
                }
            }

            // Resetting the rank makes the first class-2 plane open a fresh pair row.
            ranklineCount = 0;

            for (; idx < planes.Count; ++idx)
            {
                int planeRowOccCeil = GetPlaneOccupyCeil(planes[idx].planeId);
                if (planeRowOccCeil > 2)
                {
                    break;
                }

                // Each pair row steps back 48, with its planes at x -18 and 18.
                if (ranklineCount % rowOccCeil2 == 0)
                {
                    rowCount++;//前面的为第一行
                    curZ -= gapPerRow * 2;
                }

                planes[idx].position.z = curZ;

                if (ranklineCount == 0)
                {
                    planes[idx].position.x = -gapPerCol;
                }
                else
                {
                    planes[idx].position.x = gapPerCol;
                }

                ranklineCount++;

                if (ranklineCount >= rowOccCeil2)
                {
                    ranklineCount = 0;
                }
            }

            // The remaining planes take one row each, 48 apart; only z is set, so x keeps whatever
            // value it already held.
            for (; idx < planes.Count; ++idx)
            {
                rowCount++;
                curZ -= (gapPerRow * 2);
                planes[idx].position.z = curZ;
            }


            //将所有机群整体平移 使得机群中心与跑道中心对其
            float latestPlanePosZ = planes[planes.Count - 1].position.z;//飞机队列中最靠近司令据点的 飞机的坐标
            // For example, a last plane at z -96 gives a shift of 48, so the group spans from 48
            // to about -48.
            float translatez = Mathf.Abs(latestPlanePosZ) * 0.5f;//机群的长度的一半

            for (int p = 0; p < planes.Count; ++p)
            {
                planes[p].position.z += translatez;
            }
        }

		public static int GetPlaneOccupyCeil(int planeId)
		{
			// For example, a scale of 2.5 gives class 2 and 3.0 gives class 3.
			float scale = CfgDataCollection.GetPlaneMiscCfgData (true).GetAirportPlaneScale (planeId);

			if (scale >= 3.0f) {
				return 3;
			}

			if (scale >= 2.0f) {
				return 2;
			}
				
			return 1;
		}

        /// <summary>
        /// Because minz and maxz start at 0, the span always includes z 0. A margin of 48 is added
        /// and the result is at least 80; positions from 48 to -48 give 144, and a null or empty
        /// list gives 80.
        /// </summary>
        public static float CalcPhalanxLength(List<PlaneArrangementInfo> planes)
        {
            if (planes == null || planes.Count < 1)
            {
                return RunwayWidth;
            }

            float minz = 0.0f;
            float maxz = 0.0f;
            for (int i = 0; i < planes.Count; ++i)
            {
                float pz = planes[i].position.z;
                minz = (pz < minz ? pz : minz);
                maxz = (pz > maxz ? pz : maxz);
            }

            float length = Mathf.Abs(maxz - minz);
            length += (gapPerRow * 2);

            return Mathf.Max(RunwayWidth, length);
        }
    }
}
