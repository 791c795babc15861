/*
 * Holds one settable ShopType value in ShopTypeButton; the constructor sets nothing.
 */
using WelraVia.JB.Shop;

namespace WelraVia.JB
{
    public class ShopConfiguration
    {
        public ShopConfiguration()
        {

        }

        public ShopType ShopTypeButton { get; set; }
    }
}
