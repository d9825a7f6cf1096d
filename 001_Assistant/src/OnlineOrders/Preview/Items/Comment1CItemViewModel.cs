/*
 * Reuses the basis row layout to show a 1C comment under its own title, always without any
 * delivery date.
 */
using RENRILIO.Localization.Facades;
using Assistant.Resources;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class Comment1CItemViewModel : BasisItemViewModel
    {
        private readonly string _basis;

        /// <summary>
        /// The base class gets null for the date, so it never appends a delivery line.
        /// </summary>
        public Comment1CItemViewModel(string basis, ILocalizationFacade localizationFacade, bool isExpanded = false) :
            base(basis, null, localizationFacade, isExpanded)
        {
            _basis = basis;
        }

        /// <summary>
        /// Returns the raw text kept here in place of the value the base class stored.
        /// </summary>
        public override string Basis => _basis;

        public override string PropertyName => Strings.OnlineOrder1CCommentTitle;
    }
}
