/*
 * Builds the delivery type and delivery date text for the delivery preview from the category
 * entity's Calc-scope properties. The type is the Name of the selected DeliveryTypeId value. The
 * date text is either the open-date string or the date and time joined together, and it is rebuilt
 * on every read.
 */
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums.Services;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public class DeliveryDateTypeItemViewModel : MvxLocalizableItemViewModel
    {
        private readonly CategoryEntity _entity;

        public DeliveryDateTypeItemViewModel(CategoryEntity entity, ILocalizationFacade localizationFacade)
            : base(localizationFacade)
        {
            _entity = entity;
        }

        /// <summary>
        /// Тип доставки
        /// </summary>
        public string DeliveryType => (_entity.GetProperty("DeliveryTypeId", ServicesScope.Calc)?.GetSelectedValueFromPropertyValues()?.Name).ValueOfDefault();

        /// <summary>
        /// Дата и время доставки
        /// </summary>
        public string DeliveryDateTimeFormatted => GetDeliveryDate();

        private string GetDeliveryDate()
        {
            // The check passes only when Value is a boxed true. A missing property, a null value
            // or false all fall through to the date and time branch.
            if (_entity.GetProperty("IsOpenDate", ServicesScope.Calc)?.Value is true)
            {
                return Strings.OpenDateString;
            }

            var date = (_entity.GetProperty("Date", ServicesScope.Calc)?.Value?.ToString()).ValueOfDefault();
            var time = (_entity.GetProperty("Time", ServicesScope.Calc)?.Value?.ToString()).ValueOfDefault();

            // The two parts are joined with two spaces. If both parts come back empty from
            // ValueOfDefault, the result is just those two spaces.
            return date + "  " + time;
        }
    }
}
