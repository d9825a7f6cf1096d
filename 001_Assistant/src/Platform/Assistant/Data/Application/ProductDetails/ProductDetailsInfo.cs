/*
 * Holds, for the product details side menu, a map of detail types keyed by integer and whether the
 * product can be added to the cart or to price tags.
 */
using System.Collections.Generic;

namespace Assistant.Data.Application.ProductDetails
{
	/// <summary>
	/// Holder class for product details information side menu
	/// </summary>
	public class ProductDetailsInfo
	{
		public ProductDetailsInfo
		(
			Dictionary<int, string> detailsTypes,
			bool canAddToCart,
			bool canAddToPriceTags
		)
		{
			DetailsTypes = detailsTypes;
			CanAddToCart = canAddToCart;
			CanAddToPriceTags = canAddToPriceTags;
		}

		public Dictionary<int, string> DetailsTypes { get; }

		public bool CanAddToCart { get; }

		public bool CanAddToPriceTags { get; }
	}
}
