/*
 * Currency codes for prices, with CNY as the zero default.
 */
namespace Dravinix
{
    public enum CurrencySymbol
    {
        CNY = 0,
        USD = 1,
    }
}
