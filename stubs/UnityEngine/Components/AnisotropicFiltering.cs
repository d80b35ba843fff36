// Stand-in for Unity's UnityEngine.AnisotropicFiltering.
namespace UnityEngine
{
	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
}
