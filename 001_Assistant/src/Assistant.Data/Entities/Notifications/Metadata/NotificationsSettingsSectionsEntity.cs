/*
 * One notification settings section, passing its label and notification property list straight to
 * the base with nothing added.
 */
using System.Collections.Immutable;
using Assistant.Data.Entities.AbstractMetadata;

namespace Assistant.Data.Entities.Notifications.Metadata
{
    public class NotificationsSettingsSectionsEntity : BaseMetadataCategorySectionEntity<NotificationsPropertyEntity>
    {
        public NotificationsSettingsSectionsEntity(string label, IImmutableList<NotificationsPropertyEntity> properties) : base(label, properties) { }
    }
}
