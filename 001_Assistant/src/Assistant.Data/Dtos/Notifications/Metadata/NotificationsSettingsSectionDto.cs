/*
 * Closes the generic metadata section over notification properties, adding no members.
 */
using Assistant.Data.Dtos.AbstractMetadata;

namespace Assistant.Data.Dtos.Notifications.Metadata;

public class NotificationsSettingsSectionDto : BaseMetadataCategorySectionDto<NotificationPropertyDto>
{
}
