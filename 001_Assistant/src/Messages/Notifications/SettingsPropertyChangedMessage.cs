/*
 * The sender must be the settings item view model itself, and it is exposed again, typed, through
 * ItemViewModel.
 */
using RENRILIO.Messengers.Messages;
using Assistant.ViewModel.More.Items;

namespace Assistant.Messages.Notifications
{
    public class SettingsPropertyChangedMessage : Message
    {
        public SettingsPropertyChangedMessage(SettingsPropertyItemViewModel sender) : base(sender)
        {
            ItemViewModel = sender;
        }

        public SettingsPropertyItemViewModel ItemViewModel { get; }
    }
}
