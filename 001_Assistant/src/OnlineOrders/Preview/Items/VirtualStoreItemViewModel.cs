/*
 * One virtual-store line that the user adjusts with plus and minus commands. The line reads and
 * writes the quantity of the wrapped entity. Increase is allowed only while the quantity stays
 * below both the store's rest and the requested quantity. Decrease is allowed only while the
 * quantity is above zero. Every change re-checks both commands.
 */
using System;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Documents.Online.Details;
using RENRILIO.Commands;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class VirtualStoreItemViewModel : MvxItemViewModel
    {
        private readonly VirtualStoreEntity _entity;

        /// <summary>
        /// Rejects non-integer units with ArgumentException. It then writes the requested quantity
        /// into the given entity, so the caller's entity is modified.
        /// </summary>
        public VirtualStoreItemViewModel(VirtualStoreEntity entity, UnitEntity unit, double requestedQuantity)
        {
            if (!unit.IsInteger)
                throw new ArgumentException("Unit have to be integer.");

            entity.RequestedQuantity = requestedQuantity;
            _entity = entity;

            // Taken from the unit, which the check above has already required to be integer.
            IsIntegerUnitsProduct = unit.IsInteger;

            // Each command steps the quantity by one through the Quantity setter.
            IncreaseQuantityCommand = new SafeCommand(() => Quantity += 1, CanIncrease);
            DecreaseQuantityCommand = new SafeCommand(() => Quantity -= 1, CanDecrease);
        }

        /// <summary>
        /// Shows the store name with its rest in brackets, e.g. "Main (4)".
        /// </summary>
        public string Name => $"{_entity.Name} ({_entity.Rest})";
        public ISafeCommand IncreaseQuantityCommand { get; }
        public ISafeCommand DecreaseQuantityCommand { get; }
        public bool IsIntegerUnitsProduct { get; }

        public double Quantity
        {
            get => _entity.Quantity;
            set
            {
                // The entity's SetQuantity decides what is stored. The getter reads it back from
                // the entity.
                _entity.SetQuantity(value);
                RaisePropertyChanged();
                // Raised on every change so that the buttons enable or disable at the limits.
                IncreaseQuantityCommand.RaiseCanExecuteChanged();
                DecreaseQuantityCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanDecrease() => Quantity > 0;

        /// <summary>
        /// Example: rest 3, requested 2 and quantity 2 give false, because the requested limit is
        /// reached first.
        /// </summary>
        private bool CanIncrease() => Quantity < _entity.Rest && Quantity < _entity.RequestedQuantity;
    }
}
