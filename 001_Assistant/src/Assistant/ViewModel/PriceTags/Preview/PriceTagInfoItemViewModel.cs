/*
 * Read-only summary row for a price-label document, shown at the head of the history details list;
 * the formatted creation date and the label type text are computed once in the constructor.
 */
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.PriceTags.Preview
{
    public class PriceTagInfoItemViewModel : MvxLocalizableItemViewModel
    {
        public PriceTagInfoItemViewModel(
            PriceLabelEntity priceLabelEntity,
            ILocalizationFacade localizationFacade)
            : base(localizationFacade)
        {
            DocumentState = priceLabelEntity.DocumentState;
            // The shared date formatter is called with true here; the details header calls the
            // same helper without that argument.
            CreatedAt = priceLabelEntity.DateOfCreation.GetFormattedCreationDate(true);
            AuthorName = priceLabelEntity.AuthorName;
            // A label with no type set falls back to the FormatIsNotSelectedText resource string,
            // so the text is never null from this branch.
            PriceLabelTypeStringPresentation = priceLabelEntity.PriceLabelType?.Name ?? Resources.Strings.FormatIsNotSelectedText;
            Quantity = priceLabelEntity.Quantity;
        }

        public DocumentStateEntity<ActionType> DocumentState { get; }

        public string CreatedAt { get; }

        public string AuthorName { get; }

        public long Quantity { get; }

        public string PriceLabelTypeStringPresentation { get; }
    }
}
