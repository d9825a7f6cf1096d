/*
 * Tracks how much of an order line is taken from one virtual store, bounded by that store's Rest
 * and the RequestedQuantity.
 */
using MvvmCross.ViewModels;

namespace Assistant.Data.Entities.Documents.Online.Details
{
    public class VirtualStoreEntity : MvxNotifyPropertyChanged
    {
        private double _quantity;
        public VirtualStoreEntity(long id, string name, double rest)
        {
            Id = id;
            Name = name;
            Rest = rest;
        }

        public long Id { get; }

        public string Name { get; }

        public double Rest { get; }

        /// <summary>
        /// The private setter means Quantity changes only through SetQuantity, and SetProperty
        /// raises the change notification.
        /// </summary>
        public double Quantity 
        {  
            get => _quantity;
            private set => SetProperty(ref _quantity, value);
        }
        public double RequestedQuantity { get; set; }

        /// <summary>
        /// Values below 0 or above Rest or RequestedQuantity are dropped and the old Quantity
        /// stays. For example, Rest 5 with RequestedQuantity 3 accepts 3 but ignores 4.
        /// RequestedQuantity starts at 0, so only 0 passes until it is set.
        /// </summary>
        public void SetQuantity(double quantity)
        {
            if (quantity >= 0 && quantity <= Rest && quantity <= RequestedQuantity)
            {
                Quantity = quantity;
            }
        }
    }
}
