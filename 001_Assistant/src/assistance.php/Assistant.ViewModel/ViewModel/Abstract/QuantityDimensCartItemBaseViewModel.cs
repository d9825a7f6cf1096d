/*
 * Cart item view model with an editable quantity. The increase and decrease commands add a step
 * defined by the entity, limited by optional max and min clamps. Every change passes through
 * SetQuantity: the quantity is stored on the entity, reported to the owner's command, the step
 * commands are re-evaluated, and derived fields are recalculated. A pattern for typed quantities
 * is chosen by whether the unit is integer.
 */
using System.Text.RegularExpressions;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Enums;
using Assistant.EventArgs;
using Assistant.Extensions;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.Abstract
{
    public abstract class QuantityDimensCartItemBaseViewModel : MutableProductItemBaseViewModel
    {
        private readonly decimal? _maxClampValue;
        private readonly decimal? _minClampValue;
        protected readonly Regex MainQuantityRegex;

        private bool _isEditingEnabled;

        protected QuantityDimensCartItemBaseViewModel(ILocalizationFacade localizationFacade, 
            MutableProductEntity mutableProductEntity, ISafeAsyncCommand<CartItemQuantityChangedEventArgs> onQuantityChangedCommand, bool isEditingEnabled, 
            decimal? maxClampValue = default, decimal? minClampValue = default)
            : base(localizationFacade, mutableProductEntity)
        {
            // Integer units accept up to six digits. Other units accept up to five integer digits
            // and an optional dot or comma with up to four decimals, so "12,5" passes but "123456"
            // does not. Both patterns accept an empty string.
            var quantityRegexPattern = IsIntegerUnitsProduct
                ? @"^\d{0,6}$"
                : @"^\d{0,5}([\.,\,]\d{0,4})?$";
            MainQuantityRegex = new Regex(quantityRegexPattern);

            IsEditingEnabled = isEditingEnabled;

            OnQuantityChangedCommand = onQuantityChangedCommand;
            _maxClampValue = maxClampValue;
            _minClampValue = minClampValue;

            IncreaseQuantityCommand = new SafeCommand(IncreaseQuantity, CanIncreaseQuantity);
            DecreaseQuantityCommand = new SafeCommand(DecreaseQuantity, CanDecreaseQuantity);
        }

        public bool IsEditingEnabled
        {
            get => _isEditingEnabled;
            private set => SetProperty(ref _isEditingEnabled, value);
        }

        public string PricePerUnit => $"{Price?.ToPriceFormattedString()} " +
                                      $"{Entity.GoodType.ToFormattedCurrencyPerQuantityType(Entity.UnitEntity)}";

        public string QuantityStringPresentation => Entity.Quantity.ToFormattedString();

        protected virtual decimal MinQuantity => _minClampValue ?? 0;

        /// <summary>
        /// An explicit max clamp wins. Otherwise an in-stock product is capped at its rest, and an
        /// out-of-stock one by int.MaxValue, which is in effect no cap. A null rest makes the
        /// Quantity &lt; MaxQuantity test false.
        /// </summary>
        protected virtual decimal? MaxQuantity =>
            _maxClampValue ?? (Entity.Product.IsInStock          
                ? Entity.Rest
                : int.MaxValue);

        public ISafeCommand IncreaseQuantityCommand { get; }
        
        public ISafeCommand DecreaseQuantityCommand { get; }
        
        protected ISafeAsyncCommand<CartItemQuantityChangedEventArgs> OnQuantityChangedCommand { get; }
        
        public bool IsIntegerUnitsProduct => Entity.UnitEntity.IsInteger;

        /// <summary>
        /// Order matters: the quantity is stored first (null becomes 1 through the Quantity
        /// setter), then the owner is notified with the same fallback, then the commands are
        /// refreshed, then the post-change hook runs. The async owner command is started, not
        /// awaited.
        /// </summary>
        protected virtual void SetQuantity(decimal? quantity)
        {
            Quantity = quantity;

            var eventArgs = new CartItemQuantityChangedEventArgs(Entity, Quantity ?? 1);
            OnQuantityChangedCommand.Execute(eventArgs);

            RaiseCommandsCanExecute();
            OnPostQuantityChanged(Quantity ?? 1);
        }

        protected void RaiseCommandsCanExecute()
        {
            ((IRaiseCanExecuteChanged) IncreaseQuantityCommand).RaiseCanExecuteChanged();
            ((IRaiseCanExecuteChanged) DecreaseQuantityCommand).RaiseCanExecuteChanged();
        }

        protected virtual void OnPostQuantityChanged(decimal quantity)
        {
            CalculateFieldsBasedOnQuantity();
        }

        /// <summary>
        /// The step is always added in ChangeQuantity, so the decrease step is expected to carry
        /// its own sign.
        /// </summary>
        private decimal GetQuantityStep(QuantityAction quantityAction) =>
            Entity.GetQuantityStepByAction(quantityAction);

        private void IncreaseQuantity()
        {
            var quantityStep = GetQuantityStep(QuantityAction.Increase);

            // A non-zero max clamp shrinks the step so the quantity lands on the clamp instead of
            // passing it. For example, max 10, quantity 9.5 and step 1 give a step of 0.5; a
            // quantity at or above 10 gives a step of 0. A clamp of 0 skips this.
            if (_maxClampValue is { } maxClampValue &&
                maxClampValue != 0)
            {
                quantityStep = Math.Clamp(quantityStep, 0, Math.Max(0, maxClampValue - (Quantity ?? 0)));
            }

            ChangeQuantity(quantityStep);
        }

        private void DecreaseQuantity()
        {
            var quantityStep = GetQuantityStep(QuantityAction.Decrease);

            ChangeQuantity(quantityStep);
        }

        private void ChangeQuantity(decimal quantityStep)
        {
            // A null quantity makes the sum null, which SetQuantity then stores as 1.
            var quantity = Quantity + quantityStep;
            
            SetQuantity(quantity);
        }

        private bool CanIncreaseQuantity()
        {
            // When rests are ignored, increase stays enabled with no upper check.
            if (Entity.IsRestsIgnored)
            {
                return true;
            }

            // For example, with no clamp, an in-stock product with rest 5 and quantity 4 gives 4 <
            // 5, and a null clamp is not 0, so increase is enabled.
            return Quantity < MaxQuantity && (_maxClampValue != 0 || Quantity < _maxClampValue);
        }

        private bool CanDecreaseQuantity()
        {
            // Already at the minimum, decrease is disabled.
            if (Quantity == MinQuantity)
            {
                return false;
            }

            // The predicted quantity must stay strictly above the minimum. With min 0, quantity 1
            // and step -1 the result is 0, so decrease is disabled and never reaches the minimum
            // itself. A null quantity also disables it.
            var afterDecrementQuantity = Quantity + GetQuantityStep(QuantityAction.Decrease);
            
            return afterDecrementQuantity > MinQuantity;
        }
    }
}
