/*
 * Request body for changing an online order's status: new status, acting employee, comment, a flag
 * to clear goods selection and optional placement goods.
 */
using Assistant.Data.Dtos.Documents.Online.Details;
using Assistant.Data.Enums.OnlineDocuments;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Assistant.Data.Dtos.Documents.Online;

public class ChangeOnlineOrderDocumentStatusDto
{
    [JsonProperty("status")]
    public OnlineOrderDocumentStatus Status { get; set; }

    [JsonProperty("employeeId")]
    public long EmployeeId { get; set; }

    /// <summary>
    /// C# name is Comment but the key is "comments".
    /// </summary>
    [JsonProperty("comments")]
    public string Comment { get; set; }

    [JsonProperty("clearGoodsSelection")]
    public bool ClearGoodsSelection { get; set; }

    /// <summary>
    /// When null the "placementGoods" key is left out of the JSON entirely; an empty list is still
    /// written as [].
    /// </summary>
    [JsonProperty("placementGoods", NullValueHandling = NullValueHandling.Ignore)]
    public List<VStorePlacementGoodDto> PlacementGoods { get; set; }
}
