/*
 * One reserve entry for a product: its own id, the id and name of the related document, the
 * reserved decimal quantity and its creation time.
 */
using System;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods.Product
{
    public class ProductReservesDto
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("docId")]
        public long DocId { get; set; }

        [JsonProperty("docName")]
        public string DocName { get; set; }

        [JsonProperty("quantity")]
        public decimal Quantity { get; set; }

        [JsonProperty("created")]
        public DateTimeOffset Created { get; set; }
    }
}
