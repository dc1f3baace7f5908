/*
 * Error kinds for store operations, plus a callback type that receives the purchased Product.
 */
namespace BrataRen.Framework.Services.StoreSystem
{
    public enum StoreError
    {
        PRODUCTS_NOT_FETCHED,
        PRODUCT_NOT_AVAILABLE,
        PURCHASE_CANCELLED,
        ALREADY_OWNED,
        STORE_ERROR
    }

    public delegate void OnPurchaseProductHandler(Product product);
}
