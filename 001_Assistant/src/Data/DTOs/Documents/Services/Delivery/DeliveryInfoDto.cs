/*
 * Delivery details for a services document: the address, whether delivery and a lift apply, floor,
 * apartment, lift type, and the chosen date and type. Unlike the other DTOs, its JSON keys are
 * PascalCase and match the property names.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services.Delivery;

public class InfoDto
{
    [JsonProperty("Address")] public ServicesAddressDto Address { get; set; }
    [JsonProperty("HasDelivery")] public bool HasDelivery { get; set; }
    [JsonProperty("HasLift")] public bool HasLift { get; set; }
    [JsonProperty("Floor")] public string Floor { get; set; }
    [JsonProperty("Apartment")] public string Apartment { get; set; }
    [JsonProperty("LiftTypeId")] public long? LiftTypeId { get; set; }
    [JsonProperty("LiftTypeName")] public string LiftTypeName { get; set; }
    [JsonProperty("DateAndTypeOfDelivery")] public DeliveryDateTypeDto DateAndTypeOfDelivery { get; set; }
}
