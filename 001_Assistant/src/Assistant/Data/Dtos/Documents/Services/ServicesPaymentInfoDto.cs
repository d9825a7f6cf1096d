/*
 * Holds payment data for a service document: payment type, details text, cost, quantity, discount
 * and amount to pay. It also carries the service payment method and type and a paid flag.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class ServicesPaymentInfoDto
{
    [JsonProperty("TypeId")]
    public long PaymentTypeId { set; get; }

    [JsonProperty("typeName")]
    public string PaymentTypeName { set; get; }

    [JsonProperty("paymentDetails")]
    public string PaymentDetails { set; get; }

    /// <summary>
    /// Cost, quantity, discount and amount to pay are double, while the other documents keep sums
    /// as decimal, so combining them in C# needs an explicit cast.
    /// </summary>
    [JsonProperty("cost")]
    public double Cost { set; get; }

    [JsonProperty("quantity")]
    public double Quantity { set; get; }

    [JsonProperty("discount")]
    public double Discount { set; get; }

    [JsonProperty("toPay")]
    public double ToPay { set; get; }

    [JsonProperty("servicePaymentMethodId")]
    public long ServicePaymentMethodId { set; get; }

    [JsonProperty("servicePaymentMethodName")]
    public string ServicePaymentMethodName { set; get; }

    [JsonProperty("isPaid")]
    public bool IsPaid { get; set; }
    
    [JsonProperty("ServicePaymentTypeId")]
    public long ServicePaymentTypeId { set; get; }

    [JsonProperty("ServicePaymentTypeName")]
    public string ServicePaymentTypeName { set; get; }
}
