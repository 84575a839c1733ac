// Stand-in for the app store behind the game's in-app purchases. No store is reached, so every
// purchase comes back unpaid; only a test sets it to pay.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        /// <summary>Product ids asked for, in order.</summary>
        public static readonly List<string> asked = new List<string>();
        public static bool pays;

        /// <summary>Asks to buy the product; true when it was paid.</summary>
        public static bool Purchase(string productId)
        {
            asked.Add(productId);
            return pays;
        }
    }
}
