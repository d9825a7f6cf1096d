/*
 * Converts notification transfer objects into entities and into a flat string dictionary. A
 * NotificationDto maps field by field to a NotificationEntity, or by reflection to lower-cased
 * property-name keys. Settings map from the top down, with each level calling a private array
 * overload for its children; a missing array becomes an empty immutable list instead of null.
 */
using Assistant.Data.Dtos.Notifications;
using Assistant.Data.Dtos.Notifications.Metadata;
using Assistant.Data.Entities.Notifications;
using Assistant.Data.Entities.Notifications.Metadata;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Assistant.Mappers
{
    public static class NotificationsMapper
    {
        public static NotificationEntity Map(this NotificationDto notificationDto)
        {
            return new NotificationEntity(
                notificationDto.Title,
                notificationDto.Body,
                notificationDto.ImageUrl,
                notificationDto.Url);
        }

        /// <summary>
        /// Keys come from every public property of the runtime type, lower-cased, and values come
        /// from ToString, so a property holding null gives a null value. For a Title of "Hi" the
        /// entry is "title" → "Hi". Dictionary.Add throws if two property names differ only in
        /// case.
        /// </summary>
        public static Dictionary<string, string> ToDictionary(this NotificationDto notificationDto)
        {
            var dictionary = new Dictionary<string, string>();

            foreach (var keyValuePair in notificationDto.GetType().GetProperties())
            {
                var value = keyValuePair.GetValue(notificationDto)?.ToString();

                dictionary.Add(keyValuePair.Name.ToLower(), value);
            }

            return dictionary;
        }

        public static NotificationsSettingsEntity Map(this NotificationsSettingsDto dto)
        {
            var label = dto.Label;
            // A null Sections array yields an empty list, so the entity never receives null
            // sections; the same rule applies to each section's Properties below.
            var importance = dto.Sections?.Map() ?? ImmutableList<NotificationsSettingsSectionsEntity>.Empty;

            return new NotificationsSettingsEntity(label, importance);
        }

        private static IImmutableList<NotificationsSettingsSectionsEntity> Map(this NotificationsSettingsSectionDto[] dtos)
        {
            return dtos
                .Select(
                    dto =>
                    {
                        var label = dto.Label;
                        var properties = dto.Properties?.Map() ?? ImmutableList<NotificationsPropertyEntity>.Empty;

                        return new NotificationsSettingsSectionsEntity(label, properties);
                    })
                .ToImmutableList();
        }

        private static IImmutableList<NotificationsPropertyEntity> Map(this NotificationPropertyDto[] dtos)
        {
            return dtos
                .Select(
                    dto =>
                    {
                        return new NotificationsPropertyEntity(dto.Name, dto.Type, dto.Label, dto.Value, dto.Description);
                    })
                .ToImmutableList();
        }
    }
}
