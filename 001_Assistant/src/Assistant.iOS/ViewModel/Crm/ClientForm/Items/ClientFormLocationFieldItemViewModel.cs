/*
 * Location field filled through a picker instead of typing. A picked location stores its id and
 * shows its label as the field text, and Clear drops both. CanClear depends on whether an id is
 * held, so it is re-raised after each change for bindings to see.
 */
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using RENRILIO.Messengers;
using RENRILIO.MVVM.Navigation.Managers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Assistant.ViewModel.Crm.ClientForm.Items
{
    public class ClientFormLocationFieldItemViewModel : ClientFormSelectFieldItemViewModel
    {
        public ClientFormLocationFieldItemViewModel(IMessenger messenger,
            INavigationManager navigationManager,
            ClientFormEditFieldEntity entity,
            List<ClientFormEditConditionEntity> conditions,
            long? locationId = null,
            string fieldTextValue = null)
            : base(navigationManager, messenger, entity, conditions, fieldTextValue)
        {
            // The id is only assigned when one is supplied; otherwise it stays null, and the field
            // cannot be cleared.
            if (locationId.HasValue)
            {
                LocationId = locationId;
            }
        }

        public long? LocationId { get; private set; }

        public override bool CanClear => LocationId != null;

        protected override async Task SelectAsync()
        {
            // The current text is passed to the picker. A null result means nothing was picked and
            // leaves the id and text as they were.
            var location = await NavigationManager.NavigateAsync<ViewModel.Crm.ClientForm.Location.SelectClientLocationViewModel, string, ClientFormLocationEntity>(FieldTextValue);
            if (location != null)
            {
                LocationId = location.Id;
                // A location without a label becomes empty text rather than null.
                FieldTextValue = location.Label ?? string.Empty;
                await RaisePropertyChanged(nameof(CanClear));
            }
        }

        protected override void Clear()
        {
            LocationId = null;
            FieldTextValue = string.Empty;
            RaisePropertyChanged(nameof(CanClear));
        }
    }
}
