/*
 * Describes a delivery date choice in JSON: a type id and name, an optional date and time window,
 * flags for Manipulator and other actions with the goods, a comment and an open-date flag.
 */
using System;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class DeliveryDateTypeDto
{
    [JsonProperty("TypeID")]
    public long TypeID { set; get; }

    [JsonProperty("TypeName")]
    public string TypeName { set; get; }

    /// <summary>
    /// The date and both times are nullable, so null means not set rather than midnight or zero.
    /// </summary>
    [JsonProperty("Date")]
    public DateTimeOffset? Date { set; get; }

    [JsonProperty("DeliveryTimeFrom")]
    public TimeSpan? DeliveryTimeFrom { set; get; }

    [JsonProperty("DeliveryTimeTo")]
    public TimeSpan? DeliveryTimeTo { set; get; }

    [JsonProperty("Manipulator")]
    public bool Manipulator { set; get; }

    [JsonProperty("OtherActionsWithTheGoods")]
    public bool OtherActionsWithTheGoods { set; get; }

    [JsonProperty("Comment")]
    public string Comment { set; get; }

    [JsonProperty("isOpenDate")]
    public bool IsOpenDate { get; set; }
}
