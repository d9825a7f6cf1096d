/*
 * Common base for app messages, required by the Messenger's generic constraints.
 */
using MvvmCross.Plugin.Messenger;

namespace RENRILIO.Messengers.Messages
{
    public abstract class Message : MvxMessage
    {
        protected Message(object sender) : base(sender)
        {
        }
    }
}
