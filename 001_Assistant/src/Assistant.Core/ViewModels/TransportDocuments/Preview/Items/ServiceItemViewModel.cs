/*
 * Formats one service cost row: name and article passed through as they are, plus cost, discount
 * and amount to pay as price strings with the currency text.
 */
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.Data.Entities.Documents.Services;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public class ServiceItemViewModel : MvxLocalizableItemViewModel
    {
        /// <summary>
        /// Cost, Discount and ToPay may be null. A null amount shows as "-" followed by a space and
        /// the currency text, and a set amount is formatted by ToPriceFormattedString first.
        /// </summary>
        private readonly CostOfServiceItemEntity _entity;

        public ServiceItemViewModel(CostOfServiceItemEntity entity, ILocalizationFacade localizationFacade)
            : base(localizationFacade)
        {
            _entity = entity;
        }

        /// <summary>
        /// Название услуги
        /// </summary>
        public string ServiceName => _entity.GoodName;

        /// <summary>
        /// Артикул услуги
        /// </summary>
        public string ServiceArticle => _entity.Articul;

        /// <summary>
        /// Общая стоимость услуги
        /// </summary>
        public string TotalPrice => (_entity.Cost?.ToPriceFormattedString() ?? "-") + " " + Strings.CurrencyUahText;

        /// <summary>
        /// Сумма скидки услуги
        /// </summary>
        public string Discount => (_entity.Discount?.ToPriceFormattedString() ?? "-") + " " + Strings.CurrencyUahText;

        /// <summary>
        /// Подлежит оплате
        /// </summary>
        public string ToPay => (_entity.ToPay?.ToPriceFormattedString() ?? "-") + " " + Strings.CurrencyUahText;
    }
}
