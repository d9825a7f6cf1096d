/*
 * Phone field that adds the CountryCode prefix to the first input typed into an empty field, caps
 * later stored text at 13 characters, and checks the number against a pattern of +380 followed by
 * nine digits.
 */
using Assistant.Data.Entities.Documents.Services.Metadata;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Messengers;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Assistant.Data.Entities.Crm.ClientForm.Fields;

namespace Assistant.ViewModel.TransportDocuments.Editing.Items
{
    public class PhoneNumberSectionPropertyItemViewModel : StringSectionPropertyItemViewModel
    {
        public PhoneNumberSectionPropertyItemViewModel(SectionPropertyEntity propertyEntity, ILocalizationFacade localizationFacade,
            IMessenger messenger, List<CategoryConditionEntity> conditions, bool ignoreEmptyConditionsBeforeFirstUpdate) :
            base(propertyEntity, localizationFacade, messenger, conditions, ignoreEmptyConditionsBeforeFirstUpdate)
        {
        }

        public string CountryCode => "+380";

        public override string Value
        {
            get => PropertyEntity.Value?.ToString();
            set
            {
                // Typing "5" into an empty field stores "+3805". Later edits replace the value
                // only when they are 13 characters or fewer, so the 14-character "+3801234567890"
                // is dropped, though the info message still goes out.
                if (Value.IsEmpty() && value.IsNotEmpty())
                {
                    PropertyEntity.Value = CountryCode + value;
                }
                else if(value.Length <= 13) // length of +380123456789 = 13
                {
                    PropertyEntity.Value = value;
                }
                RaiseInfoPropertyChanged();
            }
        }

        /// <summary>
        /// All three must hold: no pattern match, the inherited required-and-empty check, and an
        /// enabled property.
        /// </summary>
        public override bool IsEmptyWhileRequired => !GetIsValid() && base.IsEmptyWhileRequired && !PropertyEntity.Disabled;

        private bool GetIsValid()
        {
            Regex regex = new Regex(@"^\+380\d{9}$");
            return regex.IsMatch(Value ?? string.Empty);
        }
    }
}
