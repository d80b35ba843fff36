/*
 * Places UIBinding.LoopItemWrapper, unchanged, in the UGUIBinding namespace.
 */
namespace UGUIBinding
{
	public class UGUILoopItemWrapper : UIBinding.LoopItemWrapper
	{
	}
}
