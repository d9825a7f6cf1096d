/*
 * Names where a product validation comes from: the cart or a document type.
 */
namespace Assistant.Data.Entities.Assortment.Goods.Product
{
    public enum ValidationSource
	{
	    Cart,
	    DocumentTypeSale,
	    DocumentTypeInvoice,
	    DocumentTypeOrder
	}
}
