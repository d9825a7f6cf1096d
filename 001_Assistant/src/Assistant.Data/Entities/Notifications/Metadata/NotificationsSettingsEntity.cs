/*
 * Notification settings category; it adds no members and only fixes the base class's section and
 * property types to the notification ones.
 */
using System.Collections.Immutable;
using Assistant.Data.Entities.AbstractMetadata;

namespace Assistant.Data.Entities.Notifications.Metadata
{
    public class NotificationsSettingsEntity : BaseMetadataCategoryEntity<NotificationsSettingsSectionsEntity, NotificationsPropertyEntity>
    {
        public NotificationsSettingsEntity(string label, IImmutableList<NotificationsSettingsSectionsEntity> sections) : base(label, sections)
        {
        }
    }
}
