/*
 * Cart item editor for a product counted in one quantity, such as pieces or weight. Text typed
 * into QuantityString is filtered by MainQuantityRegex and parsed straight into Quantity on each
 * accepted keystroke. When editing ends, the text is parsed again with the current UI culture,
 * capped at MaxQuantity, replaced by the product's QuantityStep if zero, and committed through
 * SetQuantity. The two overrides rebuild or re-announce the cached text whenever Quantity changes.
 */
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Enums;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.Cart.CartItem
{
    public class OneQuantityDimensCartItemViewModel : QuantityDimensCartItemBaseViewModel
    {
        private string _quantityString;

        public OneQuantityDimensCartItemViewModel(
            ILocalizationFacade localizationFacade,
            MutableProductEntity mutableProductEntity,
            ISafeAsyncCommand<CartItemQuantityChangedEventArgs> onQuantityChangedCommand,
            bool isEditingEnabled,
            decimal? maxClampValue = null, decimal? minClampValue = null
        ) : base(
            localizationFacade,
            mutableProductEntity,
            onQuantityChangedCommand,
            isEditingEnabled,
            maxClampValue, minClampValue
        )
        {
            // This seeds _quantityString from the initial Quantity, so the field shows a value
            // before any edit.
            CalculateFieldsBasedOnQuantity();

            EditingEndedCommand = new SafeCommand(
                OnEditingEnded
            );
        }

        public ISafeCommand EditingEndedCommand { get; }

        public bool IsWeight => Entity.UnitEntity.GoodFlag == GoodFlag.Weight;

        /// <summary>
        /// Pieces show the localized unit text, and every other flag falls back to the base label.
        /// </summary>
        public override string Unit => Entity.UnitEntity.GoodFlag == GoodFlag.Pieces
            ? Strings.UnitText
            : base.Unit;

        public string QuantityString
        {
            get => _quantityString;
            set
            {
                // Rejected input is not stored, but the notification below still fires, so the
                // view redraws the last accepted text and drops the keystroke.
                if (MainQuantityRegex.IsMatch(value))
                {
                    _quantityString = value;

                    var normalizedValue = _quantityString.ToQuantityStringPresentationAccordingToCurrentUiCulture();

                    // decimal.Parse uses the current culture, which is why the text is normalized
                    // first. Clamping waits until editing ends.
                    Quantity = decimal.Parse(normalizedValue);

                    RaiseCommandsCanExecute();
                }

                RaisePropertyChanged(() => QuantityString);
            }
        }

        protected override void OnPostQuantityChanged(decimal quantity)
        {
            base.OnPostQuantityChanged(quantity);

            RaisePropertyChanged(() => QuantityString);
        }

        protected override void CalculateFieldsBasedOnQuantity()
        {
            base.CalculateFieldsBasedOnQuantity();

            // Plain interpolation keeps Quantity's own scale, so 2.50 shows as "2.50". A null
            // Quantity gives an empty string.
            _quantityString = $"{Quantity}";
        }

        private void OnEditingEnded()
        {
            var isDecimalConverted = decimal.TryParse(
                _quantityString.ToQuantityStringPresentationAccordingToCurrentUiCulture(),
                System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.CurrentUICulture,
                out var quantity
            );

            if (isDecimalConverted)
            {
                // Example with MaxQuantity 5: typing 8 commits 5, and typing 0 commits
                // Entity.QuantityStep. A null MaxQuantity makes the comparison false, so only the
                // zero rule applies.
                if (quantity > MaxQuantity)
                {
                    quantity = MaxQuantity ?? 1M;
                }
                else if (quantity == 0M)
                {
                    quantity = Entity.QuantityStep;
                }

                UpdateQuantity(quantity);
            }
            else
            {
                // Unparsable text is replaced by the current Quantity, formatted by
                // SetQuantityString.
                SetQuantityString(Quantity);
            }
        }

        private void UpdateQuantity(decimal quantityToSet)
        {
            // A null Quantity counts as 1 here. SetQuantity is called whether or not the value
            // changed.
            var newQuantity = (Quantity ?? 1M) != quantityToSet
                ? quantityToSet
                : Quantity;

            SetQuantity(newQuantity);
        }

        private void SetQuantityString(decimal? quantity)
        {
            // Integer-unit products are truncated to whole numbers, so 2.7 becomes "2". Other
            // products get three decimals in invariant culture, so 2.5 becomes "2.500".
            _quantityString = IsIntegerUnitsProduct
                ? ((int)(quantity ?? 1M)).ToString()
                : quantity?.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);

            RaisePropertyChanged(() => QuantityString);
        }
    }
}
