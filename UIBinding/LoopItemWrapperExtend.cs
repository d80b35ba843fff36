/*
 * A LoopItemWrapper subclass that adds nothing of its own.
 */
namespace UIBinding
{
	public class LoopItemWrapperExtend : LoopItemWrapper
	{
	}
}
