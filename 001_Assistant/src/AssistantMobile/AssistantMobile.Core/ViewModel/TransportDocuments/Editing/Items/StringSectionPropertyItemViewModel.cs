/*
 * Plain text field that stores its text straight into the property value.
 */
using Assistant.Data.Entities.Documents.Services.Metadata;
using RENRILIO.Localization.Facades;
using RENRILIO.Messengers;
using System.Collections.Generic;
using Assistant.Data.Entities.Crm.ClientForm.Fields;

namespace Assistant.ViewModel.TransportDocuments.Editing.Items
{
    public class StringSectionPropertyItemViewModel : SectionPropertyItemViewModel
    {
        public StringSectionPropertyItemViewModel(SectionPropertyEntity propertyEntity, ILocalizationFacade localizationFacade,
            IMessenger messenger, List<CategoryConditionEntity> conditions, bool ignoreEmptyConditionsBeforeFirstUpdate) :
            base(propertyEntity, localizationFacade, messenger, conditions, ignoreEmptyConditionsBeforeFirstUpdate)
        {
        }

        public virtual string Value
        {
            // Reads any stored value as text, so a non-string value shows in its ToString form.
            get => PropertyEntity.Value?.ToString();
            set
            {
                // Every assignment, even an unchanged one, is stored and announced to other
                // fields.
                PropertyEntity.Value = value;
                RaiseInfoPropertyChanged();
            }
        }

        /// <summary>
        /// Only null or empty text counts as missing; whitespace counts as filled.
        /// </summary>
        public override bool IsEmptyWhileRequired => string.IsNullOrEmpty(Value) && base.IsEmptyWhileRequired;
    }
}
