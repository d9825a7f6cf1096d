namespace Assistant.EventArgs
{
    /// <summary>
    /// Defines editable product item quantity changed event arguments.
    /// </summary>
    public class EditableProductItemQuantityChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Creates a new instance of <see cref="EditableProductItemQuantityChangedEventArgs"/>.
        /// </summary>
        /// <param name="quantityStringPresentation">Target product quantity string presentation.</param>
        /// <param name="factor">Target product nominal quantity.</param>
        public EditableProductItemQuantityChangedEventArgs(string quantityStringPresentation, decimal factor)
        {
            // Quantity stays as the entered text, and parsing is left to the handler.
            QuantityStringPresentation = quantityStringPresentation;
            Factor = factor;
        }

        /// <summary>
        /// Product quantity.
        /// </summary>
        public string QuantityStringPresentation { get; }

        /// <summary>
        /// Product nominal quantity.
        /// </summary>
        public decimal Factor { get; }
    }
}
