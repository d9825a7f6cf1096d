/*
 * Cart item editor for products sold by area in packs, shown as three linked fields: square
 * metres, whole packs and leftover units. Quantity holds square metres. A pack covers _packFactor
 * m² and holds _packQuantity units, so one unit covers their quotient. Typing packs or units
 * recomputes the square-metre text at once. The editing-ended handlers and the +/- commands
 * compute a new area, round and clamp it, and commit it with SetQuantity.
 * CalculateFieldsBasedOnQuantity splits Quantity back into the three strings.
 */
using System;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Enums;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Exceptions;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.Cart.CartItem
{
    public class ThreeQuantityDimensCartItemViewModel : QuantityDimensCartItemBaseViewModel
    {
        private const string ZeroQuantity = "0";

        private readonly decimal _packFactor;
        private readonly decimal _packQuantity;
        private readonly decimal _squareMetersInUnit;
        /// <summary>
        /// This allows up to six digits with no sign or separator. An empty string matches, so a
        /// field can be cleared while typing.
        /// </summary>
        private readonly Regex _unitsRegex;

        private string _squareMetersQuantity;
        private string _packsQuantity;
        private string _unitsQuantity;

        public ThreeQuantityDimensCartItemViewModel(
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
            _packFactor = Entity.UnitEntity.PackFactor;
            _packQuantity = Entity.UnitEntity.PackQuantity;
            // Example: a 2.4 m² pack holding 8 units gives 0.3 m² per unit. A PackQuantity of zero
            // throws DivideByZeroException here.
            _squareMetersInUnit = _packFactor / _packQuantity;
            _unitsRegex = new Regex(@"^\d{0,6}$");

            // This must run after the fields above are set, because it divides by _packFactor and
            // uses _squareMetersInUnit.
            CalculateFieldsBasedOnQuantity();

            // Pack buttons check that a whole pack's area still fits, and unit buttons check one
            // unit's area.
            IncreasePacksCommand = new SafeCommand(
                () => ChangeQuantity(QuantityAction.Increase, nameof(_packsQuantity)), () => CanIncrease(_packFactor)
            );
            DecreasePacksCommand = new SafeCommand(
                () => ChangeQuantity(QuantityAction.Decrease, nameof(_packsQuantity)), () => CanDecrease(_packFactor)
            );
            IncreaseUnitsCommand = new SafeCommand(
                () => ChangeQuantity(QuantityAction.Increase, nameof(_unitsQuantity)), () => CanIncrease(_squareMetersInUnit)
            );
            DecreaseUnitsCommand = new SafeCommand(
                () => ChangeQuantity(QuantityAction.Decrease, nameof(_unitsQuantity)), () => CanDecrease(_squareMetersInUnit)
            );

            SquareMetersQuantityEditingEndedCommand = new SafeCommand(OnSquareMetersQuantityEditingEnded);
            PacksQuantityEditingEndedCommand = new SafeCommand(OnPacksQuantityEditingEnded);
            UnitsQuantityEditingEndedCommand = new SafeCommand(OnUnitsQuantityEditingEnded);
        }

        public ISafeCommand IncreasePacksCommand { get; }
        public ISafeCommand DecreasePacksCommand { get; }

        public ISafeCommand IncreaseUnitsCommand { get; }
        public ISafeCommand DecreaseUnitsCommand { get; }

        public ISafeCommand SquareMetersQuantityEditingEndedCommand { get; }
        public ISafeCommand PacksQuantityEditingEndedCommand { get; }
        public ISafeCommand UnitsQuantityEditingEndedCommand { get; }

        public override string Unit => Strings.SquareMetersText;

        public string SquareMetersDescription =>
            $"{Strings.SquareMetersText} ({string.Format(Strings.PackFactorText, _packFactor.ToFormattedString())})";

        public string PacksDescription => $"{Strings.PackText} ({string.Format(Strings.PackQuantityText, _packQuantity)})";

        public string UnitsDescription => Strings.UnitText;

        public string SquareMetersQuantity
        {
            get => _squareMetersQuantity;
            set
            {
                // Only the text is stored here. Quantity changes when
                // OnSquareMetersQuantityEditingEnded runs.
                if (MainQuantityRegex.IsMatch(value))
                {
                    _squareMetersQuantity = value;
                }
            }
        }

        public string PacksQuantity
        {
            get => _packsQuantity;
            set
            {
                if (_unitsRegex.IsMatch(value))
                {
                    _packsQuantity = value;

                    // Empty or unparsable text counts as zero through TryParse. Example: 3 packs
                    // and 2 units at 2.4 and 0.3 m² give 7.8 m².
                    int.TryParse(_packsQuantity, out var intPacks);
                    int.TryParse(_unitsQuantity, out var intUnits);
                    var squareMeters = intPacks * _packFactor;
                    squareMeters += (decimal) intUnits * _squareMetersInUnit;

                    // G29 drops trailing zeros, so 7.80 is shown as "7.8".
                    _squareMetersQuantity = squareMeters.ToString("G29");

                    // Only the text and button states change here. Quantity waits for the
                    // editing-ended command.
                    RaisePacksAndUnitsCommandCanExecute();
                }
            }
        }

        public string UnitsQuantity
        {
            get => _unitsQuantity;
            set
            {
                if (_unitsRegex.IsMatch(value))
                {
                    _unitsQuantity = value;

                    // This works the same way as the PacksQuantity setter, with the units field as
                    // the source.
                    int.TryParse(_unitsQuantity, out var intUnits);
                    int.TryParse(_packsQuantity, out var intPacks);
                    var squareMeters = intPacks * _packFactor;
                    squareMeters += intUnits * _squareMetersInUnit;
                    _squareMetersQuantity = squareMeters.ToString("G29");

                    RaisePacksAndUnitsCommandCanExecute();
                }
            }
        }

        protected override void OnPostQuantityChanged(decimal quantity)
        {
            base.OnPostQuantityChanged(quantity);

            RaisePropertyChanged(() => SquareMetersQuantity);

            IncreaseQuantityCommand.RaiseCanExecuteChanged();
            DecreaseQuantityCommand.RaiseCanExecuteChanged();

            RaisePropertyChanged(() => PacksQuantity);
            RaisePropertyChanged(() => UnitsQuantity);
            RaisePacksAndUnitsCommandCanExecute();
        }

        protected override void CalculateFieldsBasedOnQuantity()
        {
            // A null Quantity defaults to one pack's area.
            var quantityValue = Quantity ?? _packFactor;

            _squareMetersQuantity = quantityValue.ToString("G29");

            // Whole packs are truncated, so 7.8 / 2.4 = 3.25 gives "3".
            var packsValue = quantityValue / _packFactor;
            _packsQuantity = ((int) packsValue).ToString();

            // The leftover area is turned into a rounded unit count, for example 7.8 % 2.4 = 0.6,
            // which is 2 units at 0.3 m².
            var unitsValue = quantityValue % _packFactor;

            if (unitsValue == 0M)
            {
                _unitsQuantity = ZeroQuantity;
            }
            else
            {
                var unitsConvertedValue = GetUnitsQuantityFromSquareMeters(unitsValue);
                _unitsQuantity = $"{unitsConvertedValue}";
            }
        }

        private void OnSquareMetersQuantityEditingEnded()
        {
            var isDecimalConverted = decimal.TryParse(
                _squareMetersQuantity.ToQuantityStringPresentationAccordingToCurrentUiCulture(),
                System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.CurrentUICulture,
                out var decimalValue
            );

            if (isDecimalConverted)
            {
                // The smallest accepted area is one unit.
                if (decimalValue < _squareMetersInUnit)
                {
                    decimalValue = _squareMetersInUnit;
                }

                // The remainder is rounded to 8 decimals so that division noise from a
                // non-terminating unit area does not push an exact multiple up a unit. Example:
                // 1.0 at 0.3 per unit leaves 0.1, so 0.2 is added and gives 1.2.
                var valueRest = (decimalValue % _squareMetersInUnit).Round(8);

                if (valueRest != decimal.Zero)
                {
                    decimalValue += _squareMetersInUnit - valueRest;
                }

                // The cap is applied after rounding up. A null MaxQuantity makes the comparison
                // false, so nothing is capped.
                if (decimalValue > MaxQuantity)
                {
                    decimalValue = MaxQuantity ?? _squareMetersInUnit.Round(8);
                }

                SetQuantity(decimalValue);
            }
        }

        private void OnPacksQuantityEditingEnded()
        {
            // A cleared field is treated as zero packs.
            if (_packsQuantity == string.Empty)
            {
                _packsQuantity = ZeroQuantity;
            }

            var isIntPacksConverted = int.TryParse(
                _packsQuantity,
                System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.CurrentUICulture,
                out var intPacks
            );

            if (isIntPacksConverted)
            {
                decimal newDecimalValue;
                int.TryParse(_unitsQuantity, out var intUnits);
                // With zero packs the area comes from units alone, or one unit's area if units are
                // also zero or below. MaxQuantity is not applied on this path.
                if (intPacks == 0)
                {
                    newDecimalValue = intUnits <= 0 ? _squareMetersInUnit : intUnits * _squareMetersInUnit;
                }
                else
                {
                    // This is the number of whole packs under the cap, for example MaxQuantity 10
                    // at 2.4 m² gives 4. A null MaxQuantity yields 1 pack.
                    var packMaxQuantity = (int) ((MaxQuantity ?? _packFactor) / _packFactor);
                    if (intPacks > packMaxQuantity)
                    {
                        intPacks = packMaxQuantity;
                    }

                    newDecimalValue = intPacks * _packFactor;

                    // This is the area still free under the cap. It is null when MaxQuantity is
                    // null, and then units are added without a limit.
                    var maxSquareMeters = MaxQuantity - newDecimalValue;

                    if (maxSquareMeters != decimal.Zero && intUnits != 0)
                    {
                        var unitQuantity = intUnits * _squareMetersInUnit;

                        // Excess units are cut to the free area, rounded to the nearest unit.
                        // Example: 10 − 9.6 = 0.4, which gives 1 unit of 0.3.
                        if (unitQuantity > maxSquareMeters)
                        {
                            intUnits = GetUnitsQuantityFromSquareMeters(maxSquareMeters ?? 1M);
                            unitQuantity = intUnits * _squareMetersInUnit;
                        }

                        newDecimalValue += unitQuantity;
                    }
                }

                SetQuantity(newDecimalValue);
            }
        }

        private void OnUnitsQuantityEditingEnded()
        {
            // A cleared field is treated as zero units.
            if (_unitsQuantity == string.Empty)
            {
                _unitsQuantity = ZeroQuantity;
            }

            var isIntUnitsConverted = int.TryParse(
                _unitsQuantity,
                System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.CurrentUICulture,
                out var intUnits
            );

            if (!isIntUnitsConverted)
            {
                return;
            }

            decimal newDecimalValue;
            int.TryParse(_packsQuantity, out var intPacks);
            if (intUnits == 0)
            {
                // With zero units the area is packs only, or one unit's area when there are no
                // packs either.
                newDecimalValue = intPacks > 0 ? intPacks * _packFactor : _squareMetersInUnit;
            }
            else
            {
                // Units beyond one pack's count roll over into packs. With 8 per pack, 19 units
                // become 2 more packs plus 3 units. Exactly 8 units stay as units because the
                // check is strict.
                if (_packQuantity < intUnits)
                {
                    var packsToAdd = (int) (intUnits / _packQuantity);
                    intUnits -= packsToAdd * (int) _packQuantity;
                    intPacks += packsToAdd;
                }

                newDecimalValue = intPacks * _packFactor + intUnits * _squareMetersInUnit;

                if (newDecimalValue > MaxQuantity)
                {
                    newDecimalValue = MaxQuantity ?? _squareMetersInUnit.Round(8);
                }
            }

            SetQuantity(newDecimalValue);
        }

        private void ChangeQuantity(QuantityAction quantityAction, string source)
        {
            // This is a step of one pack or one unit, depending on the command.
            decimal GetQuantityDependsOnAction(decimal oldQuantity)
            {
                return quantityAction == QuantityAction.Increase
                    ? oldQuantity + 1M
                    : oldQuantity - 1M;
            }

            var isPacksParsed = decimal.TryParse(
                _packsQuantity,
                System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.CurrentUICulture,
                out var packs
            );

            var isUnitsParsed = decimal.TryParse(
                _unitsQuantity,
                System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.CurrentUICulture,
                out var units
            );

            // Both fields must parse, and empty text fails, in which case the command does
            // nothing.
            if (isPacksParsed && isUnitsParsed)
            {
                // The nameof string picks which count is stepped.
                switch (source)
                {
                    case nameof(_packsQuantity):
                        packs = GetQuantityDependsOnAction(packs);
                        break;
                    case nameof(_unitsQuantity):
                        units = GetQuantityDependsOnAction(units);
                        break;
                }

                // Packs and units are turned into total units and then into area. Example: 3 packs
                // and 2 units at 8 per pack and 0.3 m² give (24 + 2) × 0.3 = 7.8. A unit count
                // that goes negative borrows from the packs through this formula.
                var newValue = (_packQuantity * packs + units) * _squareMetersInUnit;
                SetQuantity(newValue);
            }
        }

        private bool CanIncrease(decimal step)
        {
            // When rests are ignored there is no upper limit.
            if (Entity.IsRestsIgnored)
            {
                return true;
            }

            // With a null MaxQuantity, both this check and the final comparison are false, so
            // increasing is disabled unless rests are ignored.
            if (Quantity >= MaxQuantity)
            {
                return false;
            }

            return decimal.TryParse(
                       _squareMetersQuantity.ToQuantityStringPresentationAccordingToCurrentUiCulture(),
                       System.Globalization.NumberStyles.Any,
                       System.Globalization.CultureInfo.CurrentUICulture,
                       out var decimalValue)
                   && decimalValue + step <= MaxQuantity;
        }

        private bool CanDecrease(decimal step)
        {
            // The comparison is strict, so a step that lands exactly on MinQuantity is refused. A
            // null MinQuantity also gives false.
            return decimal.TryParse(
                       _squareMetersQuantity.ToQuantityStringPresentationAccordingToCurrentUiCulture(),
                       System.Globalization.NumberStyles.Any,
                       System.Globalization.CultureInfo.CurrentUICulture,
                       out var decimalValue
                   )
                   && decimalValue - step > MinQuantity;
        }

        private int GetUnitsQuantityFromSquareMeters(decimal squareMeters)
        {
            squareMeters = squareMeters.Round(8);
            // Math.Round on decimal rounds midpoints to even.
            return (int) Math.Round(squareMeters / _squareMetersInUnit);
        }

        private void RaisePacksAndUnitsCommandCanExecute()
        {
            IncreasePacksCommand.RaiseCanExecuteChanged();
            DecreasePacksCommand.RaiseCanExecuteChanged();
            IncreaseUnitsCommand.RaiseCanExecuteChanged();
            DecreaseUnitsCommand.RaiseCanExecuteChanged();
        }
    }
}
