// Stand-in for Unity's UnityEngine.LODGroup: keeps its detail levels.
namespace UnityEngine
{
	public class LODGroup : Component
	{
		private LOD[] m_LODs = new LOD[0];

		public LOD[] GetLODs()
		{
			return (LOD[])m_LODs.Clone();
		}

		public void SetLODs(LOD[] lods)
		{
			m_LODs = (LOD[])lods.Clone();
		}
	}
}
