/*
 * Wraps a DeliveryDocumentEntity as a trade-document list item. It builds a DocumentItemEntity
 * from the delivery entity's id, name, amounts, type and state, and hands it to the base view
 * model. On top of that it adds the department name, the gross-weight text, and a total line that
 * pairs AmountNds with the Paid amount, each followed by the currency text. A weight/volume badge
 * is shown when the fill status is Empty.
 */
using Assistant.Collections;
using Assistant.ViewModel.Documents;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Services;
using BadgeType = Assistant.Data.Enums.Badges;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.Services;
using RENRILIO.Localization.Facades;
using Assistant.ViewModel.More;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public class DeliveryDocumentItemViewModel : TradeDocumentItemBaseViewModel
    {
        private readonly DeliveryDocumentEntity _transportDocumentEntity;

        /// <summary>
        /// The base receives a null first argument. The DocumentItemEntity is stamped with
        /// DateTimeOffset.Now when the view model is created, not with a date from the delivery
        /// entity, and documentCustomer is null.
        /// </summary>
        public DeliveryDocumentItemViewModel(ILocalizationFacade localizationFacade, DeliveryDocumentEntity transportDocumentEntity)
            : base(null, localizationFacade,
                  new DocumentItemEntity<ActionType>(
                      transportDocumentEntity.ServiceLineId,
                      transportDocumentEntity.DocName,
                      transportDocumentEntity.ServiceLineId,
                      "ASSISTANT",
                      transportDocumentEntity.Amount,
                      transportDocumentEntity.AmountNds,
                      null,
                      null,
                      null,
                      null,
                      System.DateTimeOffset.Now,
                      transportDocumentEntity.DocType,
                      documentCustomer: null,
                      documentState: transportDocumentEntity.DocumentState
                      ))
        {
            // Kept for the fields the DocumentItemEntity does not carry: Paid, WeightGross and
            // FillStatus.
            _transportDocumentEntity = transportDocumentEntity;

            // Filled only here, so the badge list reflects FillStatus at construction and is not
            // refreshed later.
            Badges = new SafeObservableCollection<BadgeItemViewModel>();

            // Only WdcStatus.Empty adds the NoWeightVolume badge; any other status leaves Badges
            // empty.
            if (transportDocumentEntity.FillStatus == WdcStatus.Empty)
            {
                Badges.Add(new BadgeItemViewModel(BadgeType.NoWeightVolume, localizationFacade, canHaveImage: true));
            }
        }

        /// <summary>
        /// Суммарная стоимость под список в карточке тпо
        /// </summary>
        public override string TotalPriceStringPresentation =>
        $"%{Entity.AmountNds.ToPriceFormattedString()} {Strings.CurrencyUahText} /% {_transportDocumentEntity.Paid.ToPriceFormattedString()} {Strings.CurrencyUahText}";

        /// <summary>
        /// Наименование подразделения
        /// </summary>
        public string DepartmentName => Entity.DepartmentName ?? Strings.AppDepartmentEmpty;

        /// <summary>
        /// Отображение текста веса
        /// </summary>
        public string WeightStringPresentation => string.Format(Strings.TransportDocumentsWeightBrutto, _transportDocumentEntity.WeightGross);

        /// <summary>
        /// Бейджики
        /// </summary>
        public SafeObservableCollection<BadgeItemViewModel> Badges { get; }

    }
}
