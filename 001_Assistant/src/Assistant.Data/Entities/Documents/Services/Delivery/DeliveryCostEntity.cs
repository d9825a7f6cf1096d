/*
 * Immutable good line with id, articul, name, barcode and three nullable decimal amounts; it is
 * also the base of CostOfServiceItemEntity.
 */
namespace Assistant.Data.Entities.Documents.Services.Delivery
{
    public class DeliveryCostEntity
    {
        public DeliveryCostEntity(
            long goodId,
            string articul,
            string goodName,
            string barcode,
            decimal? cost,
            decimal? discount,
            decimal? toPay)
        {
            GoodId = goodId;
            Articul = articul;
            GoodName = goodName;
            Barcode = barcode;
            Discount = discount;
            ToPay = toPay;
            Cost = cost;
        }
        
        public long GoodId { get; }
        
        public string Articul { get; }
        
        public string GoodName { get; }
        
        public string Barcode { get; }
        
        /// <summary>
        /// Cost, Discount and ToPay are each nullable and stored as given; no relation between them
        /// is computed or enforced in this class.
        /// </summary>
        public decimal? Cost { get; }
        
        public decimal? Discount { get; }
        
        public decimal? ToPay { get; }
    }
}
