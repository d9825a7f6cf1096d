/*
 * Gives the full JSON form of a service document. To the short form's id and barcode it adds name,
 * creation date and market. It then adds the creating and shipping persons, customer and receiver,
 * delivery info and linked delivery documents. Online order state, shipment text, service costs,
 * payment, agent and state complete it. ServicesDocumentRootDto carries it under "data".
 */
using System;
using System.Collections.Generic;
using Assistant.Data.Dtos.Documents.Services.Delivery;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class ServicesDocumentDto : ServicesDocumentShortDto
{
    [JsonProperty("docName")]
    public string DocName { set; get; }

    [JsonProperty("docCreated")]
    public DateTimeOffset DocCreated { set; get; }

    [JsonProperty("MarketId")]
    public long MarketId { set; get; }

    [JsonProperty("CreatedPersonId")]
    public long CreatedPersonId { set; get; }

    [JsonProperty("CreatedPerson")]
    public string CreatedPerson { set; get; }

    /// <summary>
    /// Nullable, so the JSON may omit it and it stays null, while CreatedPersonId above is a plain
    /// long and reads as zero when missing.
    /// </summary>
    [JsonProperty("ShippedPersonId")]
    public long? ShippedPersonId { set; get; }

    [JsonProperty("ShippedPersonName")]
    public string ShippedPersonName { set; get; }

    [JsonProperty("customer")]
    public ServicesCustomerDto Customer { set; get; }

    [JsonProperty("Receiver")]
    public ServicesCustomerDto Receiver { set; get; }

    [JsonProperty("Delivery")]
    public InfoDto Delivery { set; get; }

    [JsonProperty("DeliveryDocuments")]
    public List<DeliveryDocumentDto> DeliveryDocuments { set; get; }

    [JsonProperty("Online")]
    public ServicesOnlineDto Online { set; get; }

    [JsonProperty("Shipment")]
    public ServicesShipmentInfoDto Shipment { set; get; }

    [JsonProperty("CostOfServices")]
    public List<CostOfServiceItemDto> CostOfServices { set; get; }

    [JsonProperty("Payment")]
    public ServicesPaymentInfoDto Payment { set; get; }

    [JsonProperty("agent")]
    public AgentDto Agent { set; get; }

    [JsonProperty("customerAndReceiverDataMatch")]
    public bool CustomerAndReceiverDataMatch { get; set; }

    [JsonProperty("documentState")]
    public DocumentStateDto DocumentState { get; set; }
    
    [JsonProperty("isOnline")]
    public bool IsOnline { get; set; }
}
