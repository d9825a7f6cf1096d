/*
 * Carries the minimal JSON form of a document line, a product id, its barcode and a decimal
 * quantity, for derived types to extend.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents
{
    public abstract class BaseDocumentItemShortDto
    {
        [JsonProperty("goodId")] public long GoodId { get; set; }

        [JsonProperty("barCode")] public string BarCode { set; get; }

        /// <summary>
        /// Количество
        /// </summary>
        [JsonProperty("quantity")] public decimal Quantity { set; get; }
    }
}
