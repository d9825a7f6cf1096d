using Assistant.Data.Entities;

namespace Assistant.EventArgs
{
    /// <summary>
    /// Defines cart item quantity changed event arguments.
    /// </summary>
    public class CartItemQuantityChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Creates a new instance of <see cref="CartItemQuantityChangedEventArgs"/>.
        /// </summary>
        /// <param name="entity"><see cref="IMutableProductEntity"/> that relates to changed item.</param>
        /// <param name="quantity"><see cref="IMutableProductEntity"/> quantity.</param>
        public CartItemQuantityChangedEventArgs(IMutableProductEntity entity, decimal quantity)
        {
            // Values are stored as given. The decimal quantity lets fractional amounts such as 0.5
            // pass through unchanged.
            MutableProductEntity = entity;
            Quantity = quantity;
        }   
       
        /// <summary>
        /// Product quantity.
        /// </summary>
        public decimal Quantity { get; }

        /// <summary>
        /// Target mutable product entity
        /// </summary>
        public IMutableProductEntity MutableProductEntity { get; }
    }
}
