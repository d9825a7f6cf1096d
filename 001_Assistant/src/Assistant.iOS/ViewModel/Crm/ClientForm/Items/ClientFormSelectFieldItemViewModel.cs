/*
 * Base for fields edited through a separate picker rather than by typing. It wires a select
 * command and a clear command to overridable actions and availability flags. As written here,
 * selecting does nothing and is always allowed, while clearing is never allowed, so subclasses
 * supply the real behaviour.
 */
using Assistant.ViewModel.Crm.ClientForm.Abstract.Items;
using RENRILIO.Commands;
using RENRILIO.Messengers;
using RENRILIO.MVVM.Navigation.Managers;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Assistant.ViewModel.Crm.ClientForm.Items
{
    public class ClientFormSelectFieldItemViewModel : ClientFormStringFieldItemViewModel
    {
        public ClientFormSelectFieldItemViewModel(
            INavigationManager navigationManager,
            IMessenger messenger,
            ClientFormEditFieldEntity entity,
            List<ClientFormEditConditionEntity> conditions,
            string fieldTextValue = null) : base(messenger, entity, conditions, fieldTextValue)
        {
            NavigationManager = navigationManager;
            // Each command takes its can-execute check from a virtual flag, so overriding
            // CanSelect or CanClear changes when that command may run.
            SelectCommand = new SafeAsyncCommand(SelectAsync, () => CanSelect, false);
            ClearCommand = new SafeCommand(Clear, () => CanClear);
        }

        protected INavigationManager NavigationManager { get; }

        public virtual bool CanSelect => true;

        public virtual bool CanClear => false;

        public ISafeAsyncCommand SelectCommand { get; }

        public ISafeCommand ClearCommand { get; }

        protected virtual Task SelectAsync()
        {
            return Task.CompletedTask;
        }

        protected virtual void Clear()
        {
        }
    }
}
