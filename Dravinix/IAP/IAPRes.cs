/*
 * Pairs a resource id with an amount as one reward of a product; both are set by the constructor
 * and only subclasses can change them.
 */
using System;

namespace IAP
{
    public class IAPRes
    {
        private int m_Amount;

        private string m_id;

        public IAPRes(string id, Int32 amount)
        {
            Id = id;
            Amount = amount;
        }

        public Int32 Amount
        {
            get { return m_Amount; }
            protected set { m_Amount = value; }
        }

        public string Id
        {
            get { return m_id; }
            protected set { m_id = value; }
        }
    }
}
