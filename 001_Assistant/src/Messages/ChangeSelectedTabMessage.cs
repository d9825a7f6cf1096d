/*
 * Message asking for a switch to the given root tab. OnTabSelected is null when no callback is
 * supplied, so receivers must check it before invoking.
 */
using System;
using Assistant.Data.Application.Tabs;
using Assistant.ViewModel;
using RENRILIO.Messengers.Messages;

namespace Assistant.Messages
{
    public class ChangeSelectedTabMessage : Message
    {
        public ChangeSelectedTabMessage(object sender, RootTab tab, Action onTabSelected = null) : base(sender)
        {
            Tab = tab;
            OnTabSelected = onTabSelected;
        }
        
        public RootTab Tab { get; }
        
        public Action OnTabSelected { get; }
    }
}
