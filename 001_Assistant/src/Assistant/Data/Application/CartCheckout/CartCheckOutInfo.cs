namespace Assistant.Data.Application.CartCheckout
{
	/// <summary>
	/// A wrapper class for the Cart Checkout preview side menu.
	/// </summary>
	public class CartCheckOutInfo
	{
		/// <summary>
		/// Immutable; create a new instance when buyer profile availability changes.
		/// </summary>
		public CartCheckOutInfo(bool isBuyerProfileAvailable)
		{
			IsBuyerProfileAvailable = isBuyerProfileAvailable;
		}

		public bool IsBuyerProfileAvailable { get; }
	}
}
