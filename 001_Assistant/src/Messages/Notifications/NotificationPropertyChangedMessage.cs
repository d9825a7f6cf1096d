/*
 * Carries a notification on/off state. IsGlobal stays null when the sender omits it, which keeps
 * it distinct from both true and false.
 */
using RENRILIO.Messengers.Messages;

namespace Assistant.Messages.Notifications
{
    public class NotificationPropertyChangedMessage : Message
    {
        public NotificationPropertyChangedMessage(object sender, bool state, bool? isGlobal = null) : base(sender)
        {
            IsGlobal = isGlobal;
            State = state;
        }
        
        public bool? IsGlobal { get; }

        public bool State { get; }
    }
}
