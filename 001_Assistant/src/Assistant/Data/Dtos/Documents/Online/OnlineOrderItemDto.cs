/*
 * Holds one online order as exchanged in JSON through Newtonsoft, with each property bound to its
 * camel-case key by its attribute. Besides scalar fields it nests a department, employee records
 * for the accept, close and assignee roles, sub-departments and an outstanding-time pair. Missing
 * non-nullable values read back as their defaults (0, false, or the minimum DateTimeOffset), while
 * nullable ones such as DeliveryDate or ClientNumber stay null, so callers can tell "not sent"
 * from zero only for the nullable fields.
 */
using Assistant.Data.Dtos.Organization.Structure;
using Assistant.Data.Dtos.Sys.Profiles;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Assistant.Data.Dtos.Documents.Online;

public class OnlineOrderItemDto
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("selectedSkuCount")]
    public int SelectedSkuCount { get; set; }

    [JsonProperty("skuTotalCount")]
    public int SkuTotalCount { get; set; }

    [JsonProperty("dateOfCreation")]
    public DateTimeOffset DateOfCreation { get; set; }

    [JsonProperty("department")]
    public DepartmentDto Department { get; set; }

    [JsonProperty("docId")]
    public long DocId { get; set; }

    [JsonProperty("docName")]
    public string DocName { get; set; }

    [JsonProperty("docDateOfCreation")]
    public DateTimeOffset DocDateOfCreation { get; set; }

    [JsonProperty("deliveryDate")]
    public DateTimeOffset? DeliveryDate { get; set; }

    [JsonProperty("storeName")]
    public string StoreName { get; set; }

    [JsonProperty("storeId")]
    public long StoreId { get; set; }

    /// <summary>
    /// The JSON key is "paymentStatus" while the C# name is PaidStatus, and the full type name
    /// selects the enum from the OnlineDocuments namespace.
    /// </summary>
    [JsonProperty("paymentStatus")]
    public Assistant.Data.Enums.OnlineDocuments.OnlineOrderPaymentStatus PaidStatus { get; set; }

    [JsonProperty("status")]
    public OnlineOrderDocumentStatus Status { get; set; }

    [JsonProperty("statusCvz")]
    public OnlineOrderCvzStatus StatusCvz { get; set; }

    /// <summary>
    /// Has no JsonProperty, so Newtonsoft uses the C# name "Category" as the key unless the
    /// serializer settings rename it.
    /// </summary>
    public OnlineOrderCategory Category { get; set; }

    [JsonProperty("isAot")]
    public bool IsAot { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    [JsonProperty("comments")]
    public string Comments { get; set; }

    /// <summary>
    /// These two are DateTime rather than DateTimeOffset, so unlike the creation dates they carry
    /// no offset of their own.
    /// </summary>
    [JsonProperty("dateOfAcception")]
    public DateTime? DateOfAcception { get; set; }

    [JsonProperty("dateOfClosing")]
    public DateTime? DateOfClosing { get; set; }

    [JsonProperty("acceptedEmployee")]
    public EmployeeDto AcceptedEmployee { get; set; }

    [JsonProperty("closedEmployee")]
    public EmployeeDto ClosedEmployee { get; set; }

    [JsonProperty("marketId")]
    public long MarketId { get; set; }

    [JsonProperty("clientNumber")]
    public long? ClientNumber { get; set; }

    /// <summary>
    /// Nullable bool gives three states: true, false, and null when the key is absent or null.
    /// </summary>
    [JsonProperty("hasComment1C")]
    public bool? HasComment1C { get; set; }

    [JsonProperty("deliveryType")]
    public string DeliveryType { get; set; }

    [JsonProperty("outstanded")]
    public bool Outstanded { get; set; }

    /// <summary>
    /// Pairs with Outstanded; the current and maximum spans come as one nested object under
    /// "outstandedTime".
    /// </summary>
    [JsonProperty("outstandedTime")]
    public OnlineOrderOutstandedTimeDto OutstandedTime { get; set; }

    [JsonProperty("subDepartments")]
    public List<SubDepartmentDto> SubDepartments { get; set; }

    [JsonProperty("outstandedCvz")]
    public bool OutstandedCvz { get; set; }

    [JsonProperty("deliveryTypeId")]
    public long DeliveryTypeId { get; set; }

    [JsonProperty("destinationMarketId")]
    public long? DestinationMarketId { get; set; }

    [JsonProperty("storeRecipientName")]
    public string StoreRecipientName { get; set; }

    [JsonProperty("assigneeCvzEmployee")]
    public EmployeeDto AssigneeCvzEmployee { get; set; }

    /// <summary>
    /// Ids sit next to the SubDepartments objects; nothing in this class keeps the two in step.
    /// </summary>
    [JsonProperty("subDepartmentIds")]
    public IList<long> SubDepartmentIds { get; set; }

    [JsonProperty("isCvz")]
    public bool IsCvz { get; set; }
}
