/*
 * An IJsonProfile for lucky chests. IsFreeNow must always set timeToNextFree, even when it returns
 * false.
 */
namespace Dravinix
{
    public interface ILuckyChestProfile : IJsonProfile
    {
        bool IsFreeNow(int id, out double timeToNextFree);
        bool IsHalfPriceNow(int id);
        void PurchaseLuckyChest(int id);
    }
}
