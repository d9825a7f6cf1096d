/*
 * Carries checkout data: the total price as text, available document types keyed by int, and the
 * validated products. All three are stored as passed, without null checks.
 */
using System.Collections.Generic;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Enums.Catalog;

namespace Assistant.EventArgs
{
    public class CartCheckoutEventArgs
    {
        public CartCheckoutEventArgs(string totalPrice, Dictionary<int, DocumentType> availableDocumentTypes, IList<MutableProductEntity> validatedProducts)
        {
            TotalPrice = totalPrice;
            AvailableDocumentTypes = availableDocumentTypes;
            ValidatedProducts = validatedProducts;
        }

        public string TotalPrice { get; }
        public Dictionary<int, DocumentType> AvailableDocumentTypes { get; }
        public IList<MutableProductEntity> ValidatedProducts { get; }
    }
}
