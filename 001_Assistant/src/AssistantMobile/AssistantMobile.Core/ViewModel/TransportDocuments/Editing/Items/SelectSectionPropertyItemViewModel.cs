/*
 * Dropdown field that keeps the selected option and writes that option's Id into the property
 * value.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Data.Entities.Documents.Services.Metadata;
using RENRILIO.Localization.Facades;
using RENRILIO.Messengers;

namespace Assistant.ViewModel.TransportDocuments.Editing.Items
{
    public class SelectSectionPropertyItemViewModel : SectionPropertyItemViewModel
    {
        private SectionPropertyValueEntity _selectedValue;

        public SelectSectionPropertyItemViewModel(SectionPropertyEntity propertyEntity,
            ILocalizationFacade localizationFacade, IMessenger messenger, List<CategoryConditionEntity> conditions, bool ignoreEmptyConditionsBeforeFirstUpdate)
            : base(propertyEntity, localizationFacade, messenger, conditions, ignoreEmptyConditionsBeforeFirstUpdate)
        {
            // Runs before Values is filled, so GetDefaultSelectedValue reads PropertyEntity.Values
            // directly.
            _selectedValue = GetDefaultSelectedValue();
            Values = new List<SectionPropertyValueEntity>(propertyEntity.Values);
        }

        public string Value => _selectedValue?.Name ?? string.Empty;
        

        public SectionPropertyValueEntity SelectedValue
        {
            get => _selectedValue;
            set
            {
                // The Id is stored and the message is sent only when SetProperty reports a change;
                // Value is refreshed along with the selection.
                if (SetProperty(ref _selectedValue, value, () => RaisePropertyChanged(() => Value)))
                {
                    PropertyEntity.Value = _selectedValue?.Id;
                    RaiseInfoPropertyChanged();
                }
            }
        }

        public IList<SectionPropertyValueEntity> Values { get; }


        private SectionPropertyValueEntity GetDefaultSelectedValue()
        {
            // With no stored value, the first option is selected and its Id is written back, so
            // the entity holds a value without user input; with no options, both stay null.
            // Otherwise options are matched by Id text, and no match leaves the selection null.
            if (PropertyEntity.Value == null || string.IsNullOrWhiteSpace(PropertyEntity.Value.ToString()))
            {
                var firstValue = PropertyEntity.Values.FirstOrDefault();
                PropertyEntity.Value = firstValue?.Id;
                return firstValue;
            }

            return PropertyEntity.Values.FirstOrDefault(x => x.Id.ToString() == PropertyEntity.Value.ToString());
        }
    }
}
