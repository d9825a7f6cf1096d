/*
 * Groups the notification items of one settings section under the section's label. One
 * NotificationsPropertyItemViewModel is created per entity property at construction.
 */
using System.Linq;
using Assistant.Collections;
using Assistant.Data.Entities.Notifications.Metadata;
using RENRILIO.Messengers;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.More.Items;

public class NotificationsSettingsSectionItemViewModel : MvxItemViewModel
{
    private readonly NotificationsSettingsSectionsEntity _section;
    private readonly IMessenger _messenger;

    public NotificationsSettingsSectionItemViewModel(
        NotificationsSettingsSectionsEntity section,
        IMessenger messenger)
    {
        _section = section;
        _messenger = messenger;

        // Every item gets the same messenger, so toggling the global switch reaches all items
        // subscribed through it, in this section and in any others built with it.
        var itemsCollection = _section.Properties.Select(property => new NotificationsPropertyItemViewModel(property, messenger));
        
        Properties = new SafeObservableCollection<NotificationsPropertyItemViewModel>(itemsCollection);
    }

    public string? Title => _section.Label;

    public SafeObservableCollection<NotificationsPropertyItemViewModel> Properties { get; }
}
