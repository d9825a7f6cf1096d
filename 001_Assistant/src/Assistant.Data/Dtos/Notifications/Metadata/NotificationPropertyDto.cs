/*
 * Adds a description, read from the "description" JSON key, to the base metadata section property.
 */
using Assistant.Data.Dtos.AbstractMetadata;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Notifications.Metadata;

public class NotificationPropertyDto : BaseMetadataSectionPropertyDto
{
    [JsonProperty("description")]
    public string Description { get; set; }
}
