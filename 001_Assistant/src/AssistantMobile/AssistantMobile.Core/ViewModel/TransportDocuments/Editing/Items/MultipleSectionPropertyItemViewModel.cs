/*
 * Turns a list of section properties into one child item view model per property and derives the
 * group's visibility from its children. The constructor maps each property through ProduceItem,
 * which picks a subclass from the property's Type text. All children share the same localization,
 * messenger, condition list and ignore-empty flag. UpdateToConditions pushes condition values down
 * to every child that is a SectionPropertyItemViewModel and then recomputes IsVisible from their
 * results, so it must run after the children exist and again whenever the condition inputs change.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Data.Entities.Documents.Services.Metadata;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using RENRILIO.Messengers;
using RENRILIO.MVVM.Navigation.Managers;

namespace Assistant.ViewModel.TransportDocuments.Editing.Items
{
    public class MultipleSectionPropertyItemViewModel : MvxLocalizableItemViewModel
    {
        private readonly ILocalizationFacade _localizationFacade;
        private readonly INavigationManager _navigationManager;
        private readonly IMessenger _messenger;
        /// <summary>
        /// Full condition list, passed unfiltered to every child; each child keeps only the entries
        /// aimed at its own property.
        /// </summary>
        private readonly List<CategoryConditionEntity> _conditions;
        private readonly CategorySectionEntity _categorySectionEntity;
        /// <summary>
        /// Handed to each child so required-but-empty markers stay hidden until the first section
        /// update message arrives.
        /// </summary>
        private readonly bool _ignoreEmptyConditionsBeforeFirstUpdate;
        private bool _isVisible = true;

        public MultipleSectionPropertyItemViewModel(CategorySectionEntity categorySectionEntity,
            ImmutableList<SectionPropertyEntity> properties, ILocalizationFacade localizationFacade,
            INavigationManager navigationManager, IMessenger messenger, List<CategoryConditionEntity> conditions,
            bool ignoreEmptyConditionsBeforeFirstUpdate)
            : base(localizationFacade)
        {
            _localizationFacade = localizationFacade;
            _navigationManager = navigationManager;
            _messenger = messenger;
            _conditions = conditions;
            _categorySectionEntity = categorySectionEntity;
            _ignoreEmptyConditionsBeforeFirstUpdate = ignoreEmptyConditionsBeforeFirstUpdate;

            Properties = properties;
            Items = new();
            // An unrecognised Type makes ProduceItem throw ArgumentOutOfRangeException here, so
            // one such property fails construction of the whole group.
            IEnumerable<MvxLocalizableItemViewModel> items = Properties.Select(ProduceItem);
            Items.ReplaceWith(items);
        }

        public IImmutableList<SectionPropertyEntity> Properties { get; }
        public Assistant.Collections.SafeObservableCollection<MvxLocalizableItemViewModel> Items { get; }

        public virtual bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public void UpdateToConditions(List<ConditionItemEntity> conditionItemEntities, bool firstInit)
        {
            Items.ForEach(property =>
            {
                if (property is SectionPropertyItemViewModel propertyItemViewModel)
                {
                    propertyItemViewModel.UpdateToConditions(conditionItemEntities, firstInit);
                }
            });
            // The group is visible when at least one child is not a hidden
            // SectionPropertyItemViewModel, and children of other types count as visible. With no
            // children, Any returns false, so an empty group is hidden.
            IsVisible = Items.Any(property => property is not SectionPropertyItemViewModel { IsVisible: false });
        }

        private MvxLocalizableItemViewModel ProduceItem(SectionPropertyEntity propertyEntity)
        {
            // For "string", the declared Length chooses the editor: 33 or more gives the long text
            // item, and 32 or less gives the single-line one. Date and time items also receive the
            // section entity, and city and street items receive the navigation manager.
            return propertyEntity.Type switch
            {
                "string" => propertyEntity.Length > 32 ? new LongTextSectionPropertyItemViewModel(propertyEntity,
                    _localizationFacade, _messenger, _conditions, _ignoreEmptyConditionsBeforeFirstUpdate) : new StringSectionPropertyItemViewModel(propertyEntity,
                    _localizationFacade, _messenger, _conditions, _ignoreEmptyConditionsBeforeFirstUpdate),
                "phoneNumber" => new PhoneNumberSectionPropertyItemViewModel(propertyEntity, 
                    _localizationFacade, _messenger, _conditions, _ignoreEmptyConditionsBeforeFirstUpdate),
                "bool" => new BoolSectionPropertyItemViewModel(propertyEntity, _localizationFacade, _messenger,
                    _conditions, _ignoreEmptyConditionsBeforeFirstUpdate),
                "date" => new DateSectionPropertyItemViewModel(_categorySectionEntity, propertyEntity,
                    _localizationFacade, _messenger, _conditions, _ignoreEmptyConditionsBeforeFirstUpdate),
                "time" => new TimeSectionPropertyItemViewModel(_categorySectionEntity, propertyEntity,
                    _localizationFacade, _messenger, _conditions, _ignoreEmptyConditionsBeforeFirstUpdate),
                "city" => new CitySectionPropertyItemViewModel(propertyEntity, _localizationFacade, _navigationManager,
                    _messenger, _conditions, _ignoreEmptyConditionsBeforeFirstUpdate),
                "street" => new StreetSectionPropertyItemViewModel(propertyEntity, _localizationFacade,
                    _navigationManager, _messenger, _conditions, GetCityId(), _ignoreEmptyConditionsBeforeFirstUpdate),
                "select" => new SelectSectionPropertyItemViewModel(propertyEntity, _localizationFacade, _messenger,
                    _conditions, _ignoreEmptyConditionsBeforeFirstUpdate),
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Finds the property named SettlementId, ignoring case, and returns its value as text, or
        /// null if there is no such property or it has no value. It is read once, when the street
        /// item is built; later city changes reach that item through messages.
        /// </summary>
        private string GetCityId()
        {
            return Properties.FirstOrDefault(x =>
                string.Equals(x.Name, "SettlementId", StringComparison.InvariantCultureIgnoreCase))?.Value?.ToString();
        }
    }
}
