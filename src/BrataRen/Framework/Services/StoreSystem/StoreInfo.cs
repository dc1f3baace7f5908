/*
 * The products a store has on sale.
 */
namespace BrataRen.Framework.Services.StoreSystem
{
    public class StoreInfo
    {
        public Product[] products;
    }
}
