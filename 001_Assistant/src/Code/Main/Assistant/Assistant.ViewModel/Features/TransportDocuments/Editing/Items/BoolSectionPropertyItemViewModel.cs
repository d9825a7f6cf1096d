/*
 * Presents a boolean section property as a selectable item. The checked state is read from the
 * underlying property entity's value and written back to it, and a select command flips that
 * state.
 */
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using RENRILIO.Messengers;
using System.Collections.Generic;

namespace Assistant.ViewModel.TransportDocuments.Editing.Items
{
    public class BoolSectionPropertyItemViewModel : SectionPropertyItemViewModel, ISelectableItemViewModel
    {
        private bool _isSelected;

        public ISafeCommand SelectCommand { get; }

        public bool IsSelected
        {
            get
            {
                // Any value that is not a boxed bool reads as false, null included, so an unset
                // property shows as unselected.
                return PropertyEntity.Value is bool value && value;
            }
            set
            {
                _isSelected = value;
                // The new state is stored on the entity itself, so the owning page sees it without
                // copying.
                PropertyEntity.Value = _isSelected;
                RaiseInfoPropertyChanged();
            }
        }



        public BoolSectionPropertyItemViewModel(
            SectionPropertyEntity propertyEntity,
            ILocalizationFacade localizationFacade,
            IMessenger messenger,
            List<CategoryConditionEntity> conditions,
            bool ignoreEmptyConditionsBeforeFirstUpdate)
            : base(propertyEntity, localizationFacade, messenger, conditions, ignoreEmptyConditionsBeforeFirstUpdate)
        {
            // The toggle goes through the setter, so every click updates the entity and raises the
            // info change.
            SelectCommand = new SafeCommand(() => IsSelected = !IsSelected);
        }
    }
}
