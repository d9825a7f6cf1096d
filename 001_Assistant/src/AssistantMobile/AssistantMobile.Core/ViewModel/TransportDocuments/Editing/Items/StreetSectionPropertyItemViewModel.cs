/*
 * Street field chosen on a separate selection screen scoped to a city. The city id is passed in at
 * construction and replaced whenever a city selected message arrives. A different city clears the
 * street, and the select command is enabled only while a city id is present. The chosen street's
 * Id is written into the property value, and the street is added to the entity's options.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Extensions;
using Assistant.Messages.Services;
using Assistant.ViewModel.TransportDocuments.Creating;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Messengers;
using RENRILIO.MVVM.Navigation.Managers;

namespace Assistant.ViewModel.TransportDocuments.Editing.Items
{
    public class StreetSectionPropertyItemViewModel : SectionPropertyItemViewModel
    {
        private readonly INavigationManager _navigationManager;
        private SectionPropertyValueEntity _selectedStreet;
        public string _cityId;

        public StreetSectionPropertyItemViewModel(SectionPropertyEntity propertyEntity,
            ILocalizationFacade localizationFacade, INavigationManager navigationManager, IMessenger messenger,
            List<CategoryConditionEntity> conditions, string cityId, bool ignoreEmptyConditionsBeforeFirstUpdate) 
            : base(propertyEntity, localizationFacade, messenger, conditions, ignoreEmptyConditionsBeforeFirstUpdate)
        {
            _cityId = cityId;
            _navigationManager = navigationManager;
            SelectStreetCommand = new SafeAsyncCommand(SelectStreetAsync, CanSelect);

            Messenger.Subscribe<ServiceDocumentsCitySelectedMessage>(OnCityChanged).DisposeWith(Disposables);

            SetDefaultStreet();
        }

        public ISafeAsyncCommand SelectStreetCommand { get; }

        public string SelectedStreetName => SelectedStreet?.Name;

        public SectionPropertyValueEntity SelectedStreet
        {
            get => _selectedStreet;
            private set => SetProperty(ref _selectedStreet, value, () =>
            {
                PropertyEntity.Value = _selectedStreet?.Id;
                if (_selectedStreet != null)
                {
                    // Adds the chosen street to the options unless its Id is already there, so a
                    // later lookup of the stored Id among Values can find it.
                    if (!PropertyEntity.Values.Select(x => x.Id).Contains(PropertyEntity.Value))
                    {
                        PropertyEntity.Values.Add(_selectedStreet);
                    }
                }
                RaisePropertyChanged(nameof(SelectedStreetName));
                RaiseInfoPropertyChanged();
            });
        }

        private bool CanSelect()
        {
            return !string.IsNullOrEmpty(_cityId);
        }

        public override bool IsEmptyWhileRequired => SelectedStreet == null && base.IsEmptyWhileRequired;

        private async Task SelectStreetAsync()
        {
            // Passes the city id and the current street name; a null result keeps the current
            // selection.
            StreetItemViewModel street =
                await _navigationManager.NavigateAsync<TransportDocumentsSelectStreetViewModel, (string, string),
                    StreetItemViewModel>((_cityId, SelectedStreet?.Name));

            SelectedStreet = street != null
                ? new SectionPropertyValueEntity(street.StreetId, street.Title)
                : SelectedStreet;
        }

        private void OnCityChanged(ServiceDocumentsCitySelectedMessage obj)
        {
            if (_cityId != obj.CityId)
            {
                // Switching from city A to city B clears the street and its stored Id; a message
                // with the same id keeps them.
                SelectedStreet = null;
            }

            _cityId = obj.CityId;
            // Re-checks CanSelect because the city id may have become empty or non-empty.
            SelectStreetCommand.RaiseCanExecuteChanged();
        }

        private void SetDefaultStreet()
        {
            // Sets the backing field directly, so construction neither writes the value back nor
            // publishes an info message. A stored Id with no matching option leaves no street
            // selected.
            if (PropertyEntity.Value == null || string.IsNullOrWhiteSpace(PropertyEntity.Value.ToString())
                                             || PropertyEntity.Values.IsEmpty())
            {
                return;
            }
            _selectedStreet = PropertyEntity.Values.FirstOrDefault(x => x.Id.ToString() == PropertyEntity.Value.ToString());
        }
    }
}
