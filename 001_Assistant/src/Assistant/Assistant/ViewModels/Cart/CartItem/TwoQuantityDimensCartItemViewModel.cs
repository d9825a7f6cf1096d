/*
 * Cart item editor for products bought in whole packs and also shown in square metres. Quantity
 * counts packs, and one pack covers _packFactor m². PacksQuantity updates Quantity on each
 * accepted keystroke. The square-metre text is only stored while typing; on editing end or on the
 * +/- commands it is rounded up to a whole pack, divided by _packFactor and committed with
 * SetQuantity. CalculateFieldsBasedOnQuantity rebuilds both strings from Quantity.
 */
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Enums;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Exceptions;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.Cart.CartItem
{
    public class TwoQuantityDimensCartItemViewModel : QuantityDimensCartItemBaseViewModel
    {
        private readonly Regex _squareMetersQuantityRegex;

        private readonly decimal _packFactor;

        private string _quantityInSquareMetersString;
        private string _packsQuantity;

        public TwoQuantityDimensCartItemViewModel(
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
            // This allows up to five integer digits and an optional '.' or ',' with up to four
            // decimals. An empty string matches, so the field can be cleared.
            _squareMetersQuantityRegex = new Regex(@"^\d{0,5}([\.,\,]\d{0,4})?$");
            _packFactor = Entity.UnitEntity.PackFactor;

            CalculateFieldsBasedOnQuantity();

            SquareMetersQuantityEditingEndedCommand = new SafeCommand(
                OnSquareMetersQuantityEditingEnded
            );
            PacksQuantityEditingEndedCommand = new SafeCommand(
                OnPacksQuantityEditingEnded
            );

            IncreaseSquareMetersCommand = new SafeCommand(
                () => ChangeSquareMeters(QuantityAction.Increase),
                CanIncreaseSquareMeters
            );

            DecreaseSquareMetersCommand = new SafeCommand(
                () => ChangeSquareMeters(QuantityAction.Decrease),
                CanDecreaseSquareMeters
            );
        }

        public ISafeCommand SquareMetersQuantityEditingEndedCommand { get; }
        public ISafeCommand PacksQuantityEditingEndedCommand { get; }

        public ISafeCommand IncreaseSquareMetersCommand { get; }
        public ISafeCommand DecreaseSquareMetersCommand { get; }

        public override string Unit => Resources.Strings.PackText;

        /// <summary>
        /// This throws ShouldNotBeNullException when Quantity is null.
        /// </summary>
        public string PacksStringPresentation =>
            (Quantity ?? throw new ShouldNotBeNullException(nameof(Quantity))).ToSquareMetersStringPresentation(Entity.UnitEntity);

        public string QuantityDescription =>
            $"{Resources.Strings.SquareMetersText} ({string.Format(Resources.Strings.PackFactorText, _packFactor.ToString("G29"))})";

        public string QuantityInSquareMetersString
        {
            get => _quantityInSquareMetersString;
            set
            {
                // Rejected input is ignored without a notification. Quantity waits for editing to
                // end or for a +/- command.
                if (_squareMetersQuantityRegex.IsMatch(value))
                {
                    _quantityInSquareMetersString = value;

                    RaiseSquareMetersCommandsCanExecute();
                }
            }
        }

        public string PacksQuantity
        {
            get => _packsQuantity;
            set
            {
                if (MainQuantityRegex.IsMatch(value))
                {
                    // The normalized text is stored and then parsed with the current culture, so
                    // Quantity changes on every accepted keystroke.
                    _packsQuantity = value.ToQuantityStringPresentationAccordingToCurrentUiCulture();

                    Quantity = decimal.Parse(_packsQuantity);

                    RaiseCommandsCanExecute();
                }
            }
        }

        protected override void OnPostQuantityChanged(decimal quantity)
        {
            base.OnPostQuantityChanged(quantity);

            RaisePropertyChanged(() => PacksQuantity);
            RaisePropertyChanged(() => QuantityInSquareMetersString);

            RaiseSquareMetersCommandsCanExecute();
        }

        protected override void CalculateFieldsBasedOnQuantity()
        {
            base.CalculateFieldsBasedOnQuantity();

            // A null Quantity means one pack. The pack text is truncated while the area uses the
            // full value, so 2.5 packs at 1.44 m² give "2" and "3.6".
            var calculatedQuantity = Quantity ?? 1M;
            _packsQuantity = ((int) calculatedQuantity).ToString();

            var calculatedSquareQuantity = calculatedQuantity * _packFactor;
            _quantityInSquareMetersString = calculatedSquareQuantity.ToString("G29");
        }

        private void OnPacksQuantityEditingEnded()
        {
            var isDecimalConverted = decimal.TryParse(
                _packsQuantity.ToQuantityStringPresentationAccordingToCurrentUiCulture(),
                System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.CurrentUICulture,
                out var quantity
            );

            if (isDecimalConverted)
            {
                // Values above MaxQuantity are capped to it, and zero becomes Entity.QuantityStep.
                // A null MaxQuantity skips the cap.
                if (quantity > MaxQuantity)
                {
                    quantity = MaxQuantity ?? 1M;
                }
                else if (quantity == 0)
                {
                    quantity = Entity.QuantityStep;
                }

                SetQuantity(quantity);
            }
        }

        private void OnSquareMetersQuantityEditingEnded()
        {
            var isDecimalConverted = decimal.TryParse(
                _quantityInSquareMetersString.ToQuantityStringPresentationAccordingToCurrentUiCulture(),
                System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.CurrentUICulture,
                out var newQuantity
            );

            if (isDecimalConverted)
            {
                // The smallest accepted area is one pack.
                if (newQuantity < _packFactor)
                {
                    newQuantity = _packFactor;
                }

                // The area is rounded up to the next whole pack. Example: 3 m² at 1.44 leaves
                // 0.12, which becomes 4.32 m², or 3 packs.
                var remainder = newQuantity % _packFactor;

                if (remainder != decimal.Zero)
                {
                    newQuantity += _packFactor - remainder;
                }

                // The area is turned into packs before capping, because MaxQuantity is counted in
                // packs.
                newQuantity = newQuantity / _packFactor;

                if (newQuantity > MaxQuantity)
                {
                    newQuantity = MaxQuantity ?? 1M;
                }

                SetQuantity(newQuantity);
            }
        }

        private void ChangeSquareMeters(QuantityAction quantityAction)
        {
            var isDecimalConverted = decimal.TryParse(
                _quantityInSquareMetersString.ToQuantityStringPresentationAccordingToCurrentUiCulture(),
                System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.CurrentUICulture,
                out var decimalValue
            );

            if (isDecimalConverted)
            {
                // The step moves to the nearest pack boundary in the chosen direction, so the
                // result is always a whole number of packs.
                var step = GetSquareMetersStep(decimalValue, quantityAction);
                decimalValue = quantityAction == QuantityAction.Increase
                    ? decimalValue + step
                    : decimalValue - step;

                decimalValue = decimalValue / _packFactor;

                SetQuantity(decimalValue);
            }
        }

        private bool CanIncreaseSquareMeters()
        {
            if (Entity.IsRestsIgnored)
            {
                return true;
            }

            // One more pack must still fit within MaxQuantity counted in packs. A null MaxQuantity
            // gives false.
            return decimal.TryParse(
                       _quantityInSquareMetersString.ToQuantityStringPresentationAccordingToCurrentUiCulture(),
                       System.Globalization.NumberStyles.Any,
                       System.Globalization.CultureInfo.CurrentUICulture,
                       out var decimalValue)
                   && (decimalValue + _packFactor) / _packFactor <= MaxQuantity;
        }

        private bool CanDecreaseSquareMeters()
        {
            // The comparison is strict, so reaching exactly MinQuantity is refused.
            return decimal.TryParse(
                       _quantityInSquareMetersString.ToQuantityStringPresentationAccordingToCurrentUiCulture(),
                       System.Globalization.NumberStyles.Any,
                       System.Globalization.CultureInfo.CurrentUICulture,
                       out var decimalValue
                   )
                   && (decimalValue - _packFactor) / _packFactor > MinQuantity;
        }

        private decimal GetSquareMetersStep(decimal currentSquareMeters, QuantityAction quantityAction)
        {
            decimal step;
            // This is the area beyond the last whole pack.
            var incompleteStep = currentSquareMeters % _packFactor;

            if (quantityAction == QuantityAction.Increase)
            {
                // Below one pack, the step goes up to exactly one pack, so 0.5 m² at 1.44 steps by
                // 0.94.
                if (currentSquareMeters < _packFactor)
                {
                    step = _packFactor - currentSquareMeters;
                }
                else
                {
                    // On a boundary the step is a full pack; otherwise it fills the partial pack.
                    // Example: 3.0 leaves 0.12, so the step is 1.32 and gives 4.32.
                    step = incompleteStep == decimal.Zero
                        ? _packFactor
                        : _packFactor - incompleteStep;
                }
            }
            else
            {
                // A decrease drops the partial pack first, so 3.0 steps by 0.12 to 2.88. On a
                // boundary it steps by a full pack.
                step = incompleteStep == decimal.Zero
                    ? _packFactor
                    : incompleteStep;
            }

            return step;
        }

        private void RaiseSquareMetersCommandsCanExecute()
        {
            IncreaseSquareMetersCommand.RaiseCanExecuteChanged();
            DecreaseSquareMetersCommand.RaiseCanExecuteChanged();
        }
    }
}
