/*
 * Builds the expandable "basis" row of an order preview. When a delivery date is known, the date
 * is appended to the basis text after a blank line.
 */
using System;
using Assistant.ViewModel.Abstract;
using RENRILIO.Localization.Facades;
using Assistant.Extensions;
using Assistant.Resources;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class BasisItemViewModel : ExpandableItemViewModel
    {
        /// <summary>
        /// For example, basis "Order" with a delivery date gives "Order", two newlines, then the
        /// delivery label, a space and the formatted date.
        /// </summary>
        public BasisItemViewModel(string basis, DateTimeOffset? deliveryDate, ILocalizationFacade localizationFacade, bool isExpanded = false) : base(localizationFacade,
            isExpanded)
        {
            Basis = basis;

            // A null date leaves Basis as passed in. The argument false is handed to
            // GetFormattedCreationDate unchanged.
            if (deliveryDate != null)
                Basis = $"{Basis}{System.Environment.NewLine}{System.Environment.NewLine}{Strings.OnlineOrderAddressDelivery} {deliveryDate.Value.GetFormattedCreationDate(false)}";
        }

        /// <summary>
        /// Virtual, so that subclasses can supply the text without the delivery suffix.
        /// </summary>
        public virtual string Basis { get; }

        public override string PropertyName => Strings.OnlineOrderDetailsBasis;
    }
}
