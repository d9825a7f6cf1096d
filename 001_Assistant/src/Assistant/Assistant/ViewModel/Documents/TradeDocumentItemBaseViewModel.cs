/*
 * List item for a trade document. It adds a price line made from Entity.AmountNds, formatted as a
 * price and followed by the currency text. For invoices that have a non-empty agent, the agent
 * replaces the base subtitle.
 */
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Enums.Catalog;
using Assistant.Extensions;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.Documents
{
    public class TradeDocumentItemBaseViewModel : DocumentItemBaseViewModel
    {
        public TradeDocumentItemBaseViewModel(ISafeCommand<DocumentItemEntity<ActionType>> createContextMenuCommand,
            ILocalizationFacade localizationFacade,
            DocumentItemEntity<ActionType> documentItemEntity)
            : base(createContextMenuCommand, localizationFacade, documentItemEntity)
        {
        }

        public virtual string TotalPriceStringPresentation
            => $"{Entity.AmountNds.ToPriceFormattedString()} {Resources.Strings.CurrencyUahText}";

        public override string Subtitle
        {
            get
            {
                // The property pattern already rules out a null Agent, and the nested IsNotEmpty
                // check also turns away empty text. An invoice with an empty agent, or any other
                // document type, therefore falls back to base.Subtitle.
                if (Entity is { Type: DocumentType.Invoice, Agent: not null })
                    if (Entity.Agent.IsNotEmpty())
                        return Entity.Agent;

                return base.Subtitle;
            }
        }
    }
}
