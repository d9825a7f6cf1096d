/*
 * Presents one sales document in the selectable list used when attaching documents, reading title,
 * agent name, creation date, price, status and gross weight from the wrapped entity on each
 * access. A NoWeightVolume badge is added in the constructor when FillStatus is Empty. This is the
 * same condition DocumentsSelectionSectionViewModel uses for HasUnweightedItems. The badge list is
 * built once and not rebuilt when the entity changes.
 */
using Assistant.Data.Entities.Documents.Services;
using BadgeType = Assistant.Data.Enums.Badges;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.Services;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using RENRILIO.Localization.Facades;
using System.Collections.Generic;

namespace Assistant.ViewModel.TransportDocuments.Creating.Items;

public class TransportDocumentsSelectableItemViewModel : SelectableItemViewModel<ServicesSalesDocumentEntity>
{
    public TransportDocumentsSelectableItemViewModel(
        ServicesSalesDocumentEntity value,
        bool? isSelected,
        ILocalizationFacade localizationFacade)
        : base(value, isSelected)
    {
        Badges = new();
        if (value.FillStatus == WdcStatus.Empty)
        {
            Badges.Add(new BadgeItemViewModel(
                BadgeType.NoWeightVolume,
                localizationFacade,
                true,
                null));
        }
    }

    public string Name => Value.Name.GetDocumentFormattedTitle(true);

    public string Subtitle => Value.AgentName;

    public string CreatedAt => new DateTimeOffset(Value.Created).GetFormattedCreationDate(true);

    public string TotalPriceStringPresentation => $"{Value.AmountNds.ToPriceFormattedString()} {Strings.CurrencyUahText}";

    public DocumentCompositeState Status => Value.DocumentState.CompositeStateEntity.CompositeStatus;

    public string Weight => string.Format(Strings.TransportDocumentsWeightBrutto, Value.WeightGross);

    public List<BadgeItemViewModel> Badges { get; }
}
