/*
 * Abstract PollingBinding over double values, adding no members.
 */
namespace UIBinding
{
	public abstract class PollingNumericBinding : PollingBinding<double>
	{
	}
}
