/*
 * Describes purchasable store products: a shared base holds the id, price text, prices in two
 * currencies, ordering fields and a list of rewards. Each subclass fixes its IAPType in its
 * constructor, and some add type-specific counts.
 */
using System.Collections.Generic;

namespace IAP
{
    public abstract class IAPProduct
    {
        public string productId;
        public string price;
        public float price_CNY;
        public float price_USD;
        /// <summary>
        /// The setter is protected, so only subclass constructors set the type; the base class is
        /// abstract and has no type of its own.
        /// </summary>
        public IAPType IAPType { get; protected set; }
        public int index;
        public string primaryKey;
        public float scale = 1;
        /// <summary>
        /// Rewards granted by the product. AddRes appends without checking for duplicate ids, and
        /// GetIAPResList returns this same list, so callers that change it change the product.
        /// </summary>
        public List<IAPRes> ResList = new List<IAPRes>();

        public void AddRes(IAPRes iAPRes)
        {
            ResList.Add(iAPRes);
        }

        public List<IAPRes> GetIAPResList()
        {
            return ResList;
        }
    }

    public class IAPProduct_Diamond : IAPProduct
    {
        public int firstRwdAmt;
        public double resetDate;

        public IAPProduct_Diamond()
        {
            this.IAPType = IAPType.Diamond;
        }
    }

    public class IAPProduct_NoviceOffer : IAPProduct
    {
        public IAPProduct_NoviceOffer()
        {
            this.IAPType = IAPType.NoviceOffer;
        }
    }

    public class IAPProduct_DailyOffer : IAPProduct
    {
        public IAPProduct_DailyOffer()
        {
            this.IAPType = IAPType.DailyOffer;
        }
    }

    public class IAPProduct_WeekendOffer : IAPProduct
    {
        public IAPProduct_WeekendOffer()
        {
            this.IAPType = IAPType.WeekendOffer;
        }
    }

    public class IAPProduct_MonthlyCard : IAPProduct
    {
        public int dayAmt;
        public int dayVal;

        public IAPProduct_MonthlyCard()
        {
            this.IAPType = IAPType.MonthlyCard;
        }
    }

    public class IAPProduct_HolidayOffer : IAPProduct
    {
        public IAPProduct_HolidayOffer()
        {
            this.IAPType = IAPType.HolidayOffer;
        }
    }


    public class IAPProduct_TeamOffer : IAPProduct
    {
        public int redPackAmt;
        public int redPackVal;

        public IAPProduct_TeamOffer()
        {
            this.IAPType = IAPType.TeamOffer;
        }
    }

    public class IAPProduct_Token : IAPProduct
    {
        public IAPProduct_Token()
        {
            this.IAPType = IAPType.Token;
        }
    }
}
