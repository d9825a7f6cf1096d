/*
 * One good line in an online order: the product, line id, comments, place, cancel type, quantities
 * and rest, barcodes, and the sending and receiving virtual stores.
 */
using Assistant.Data.Dtos.Assortment.Goods.Product;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Online.Details {
    public class OnlineOrderGoodDto {
        [JsonProperty("good")]
        public ProductDto Good { get; set; }
        [JsonProperty("cpRequestLineId")]
        public long RequestLineId { get; set; }
        [JsonProperty("comments")]
        public string Comments { get; set; }
        [JsonProperty("comments1C")]
        public string Comments1C { get; set; }
        [JsonProperty("isAot")]
        public bool IsAot { get; set; }
        [JsonProperty("place")]
        public string Place { get; set; }
        [JsonProperty("provisionCancelType")]
        public string ProvisionCancelType { get; set; }
        /// <summary>
        /// UpdateOnlineOrderGoodQuantityDto sends the key "provisionCancelTypeId" back, while
        /// ProvisionCancelType holds only a string.
        /// </summary>
        [JsonProperty("provisionCancelTypeId")]
        public long ProvisionCancelTypeId { get; set; }
        /// <summary>
        /// All the quantity fields, this one included, are decimal.
        /// </summary>
        [JsonProperty("restDateOfCreation")]
        public decimal RestDateOfCreation { get; set; }
        [JsonProperty("quantity")]
        public decimal Quantity { get; set; }
        [JsonProperty("acceptedQuantity")]
        public decimal AcceptedQuantity { get; set; }
        [JsonProperty("refusedQuantity")]
        public decimal RefusedQuantity { get; set; }
        [JsonProperty("rest")]
        public decimal Rest { get; set; }
        [JsonProperty("fDepartmentName")]
        public string FDepartmentName { get; set; }
        /// <summary>
        /// Barcodes is an array and stays null when the key is missing.
        /// </summary>
        [JsonProperty("barcodes")]
        public string[] Barcodes { get; set; }
        [JsonProperty("vStoreReceiver")]
        public VirtualStoreReceiverDto VirtualStoreReceiver { get; set; }
        /// <summary>
        /// The property name differs from its key: "vStoreSender" fills VirtualStores, a list of
        /// VirtualStoreDto with ID, Name and Rest. vStoreReceiver holds a single store instead.
        /// </summary>
        [JsonProperty("vStoreSender")]
        public List<VirtualStoreDto> VirtualStores { get; set; }
    }
}
