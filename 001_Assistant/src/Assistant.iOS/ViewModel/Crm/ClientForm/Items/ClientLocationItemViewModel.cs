/*
 * Wraps a client location entity for list display, copying its label and id into read-only
 * properties when constructed.
 */
using Assistant.Data.Entities.Crm.ClientForm;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Crm.ClientForm.Items
{
    public class ClientLocationItemViewModel : MvxItemViewModel
    {
        public ClientLocationItemViewModel(ClientFormLocationEntity entity)
        {
            Entity = entity;
            Location = entity.Label;
            Id = entity.Id;
        }

        public ClientFormLocationEntity Entity { get; }

        public string Location { get; }

        public long Id { get; }
    }
}
