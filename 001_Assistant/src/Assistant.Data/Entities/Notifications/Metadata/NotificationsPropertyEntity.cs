/*
 * Notification setting property: passes name, type, label and value to the base in that order and
 * adds a description string.
 */
using Assistant.Data.Entities.AbstractMetadata;

namespace Assistant.Data.Entities.Notifications.Metadata
{
    public class NotificationsPropertyEntity : BaseMetadataSectionPropertyEntity
    {
        public NotificationsPropertyEntity(string name, string type, string label, object value, string description) : base(name, type, label, value)
        {
            Description = description;
        }

        public string Description { get; }
    }
}
