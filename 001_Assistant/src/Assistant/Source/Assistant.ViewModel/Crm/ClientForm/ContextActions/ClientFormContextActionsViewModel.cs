/*
 * Context menu for the client form that maps the SelectAll and DeselectAll menu entries to two
 * settable commands.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities.ContextActions;
using Assistant.Data.Enums.ClientForm;
using Assistant.EventArgs;
using Assistant.ViewModel.Abstract.ContextActions;
using RENRILIO.Dialog;
using MvvmCross.Commands;

namespace Assistant.ViewModel.Crm.ClientForm.ContextActions
{
    public class ClientFormContextActionsViewModel : EnumContextActionsViewModel<ClientFormContextActionType>
    {
        public ClientFormContextActionsViewModel(IDialog dialog) : base(dialog)
        {
        }

        /// <summary>
        /// Public setters let another object supply these commands after construction, and both may
        /// stay null.
        /// </summary>
        public IMvxCommand SelectAllDocumentsCommand { get; set; }
        public IMvxCommand DeselectAllDocumentsCommand { get; set; }

        public override async Task OnMenuItemSelectedAsync(
            ContextMenuItemSelectedArgs<IGenericContextActionEntity<ClientFormContextActionType>, ClientFormContextActionType> args)
        {
            // Other action types do nothing, and the null-conditional call skips a command that
            // was never set.
            switch (args.Type)
            {
                case ClientFormContextActionType.SelectAll:
                    SelectAllDocumentsCommand?.Execute();
                    break;

                case ClientFormContextActionType.DeselectAll:
                    DeselectAllDocumentsCommand?.Execute();
                    break;
            }
        }
    }
}
