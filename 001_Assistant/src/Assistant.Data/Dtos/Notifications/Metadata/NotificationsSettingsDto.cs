/*
 * Binds the generic metadata category to notification sections and properties, adding no members.
 */
using Assistant.Data.Dtos.AbstractMetadata;

namespace Assistant.Data.Dtos.Notifications.Metadata;

public class NotificationsSettingsDto : BaseMetadataCategoryDto<NotificationsSettingsSectionDto, NotificationPropertyDto>
{
}
