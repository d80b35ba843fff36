/*
 * Immutable pairing of a weapon quantity with its resource cost, with a readable text form and a
 * check for zero cost.
 */
using UnityEngine;

namespace Dravinix
{
    public class WeaponWares
    {
        public WeaponWares(int amount, ResCost price)
        {
            this.Amount = amount;
            this.Price = price;
        }

        public int Amount { get; private set; }
        public ResCost Price { get; private set; }

        public override string ToString()
        {
            return string.Format("Amount :{0}, Price : {1}", this.Amount, this.Price);
        }

        public bool IsFree
        {
            get { return this.Price.CostValue == 0; }
        }
    }
}
