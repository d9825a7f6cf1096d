/*
 * Update body for one line of an online order good. It carries quantity, rest, accepted and
 * refused amounts, cancel type, comments and flags.
 */
using Assistant.Data.Dtos.Assortment.Goods;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Online.Details {
    public class UpdateOnlineOrderGoodQuantityDto {       
        /// <summary>
        /// The key "cpRequestLineId" is the same one OnlineOrderGoodDto reads into RequestLineId,
        /// so a loaded line maps directly to this update.
        /// </summary>
        [JsonProperty("cpRequestLineId")]
        public long CprequestLineID { get; set; }
        [JsonProperty("quantity")]
        public decimal Quantity { get; set; }
        [JsonProperty("rest")]
        public decimal Rest { get; set; }
        [JsonProperty("acceptedQuantity")]
        public decimal AcceptedQuantity { get; set; }
        [JsonProperty("refusedQuantity")]
        public decimal RefusedQuantity { get; set; }
        [JsonProperty("provisionCancelTypeId")]
        public long ProvisionCancelTypeID { get; set; }
        [JsonProperty("comments")]
        public string Comments { get; set; }
        [JsonProperty("isAot")]
        public bool IsAot { get; set; }
        /// <summary>
        /// PlitkiPacks and PlitkiOnes are whole counts held as long, unlike the decimal quantities
        /// above.
        /// </summary>
        [JsonProperty("isPlitka")] 
        public bool IsPlitka { get; set; }
        [JsonProperty("plitkiPacks")] 
        public long PlitkiPacks { get; set; }
        [JsonProperty("plitkiOnes")]
        public long PlitkiOnes { get; set; }
    }
}
