/*
 * A history row for a price tag document that adds nothing to its base. It hands the context menu
 * command, localization and the document entity straight to DocumentItemBaseViewModel.
 */
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.PriceTags;

public class PriceTagsHistoryItemViewModel : DocumentItemBaseViewModel
{
    public PriceTagsHistoryItemViewModel(ISafeCommand<DocumentItemEntity<ActionType>> createContextMenuCommand, ILocalizationFacade localizationFacade, DocumentItemEntity<ActionType> documentItemEntity) : base(createContextMenuCommand, localizationFacade, documentItemEntity)
    {
    }
}
