/*
 * Adds a string line identifier to the good and amount fields of DeliveryCostEntity, passing every
 * other constructor argument to the base unchanged.
 */
using Assistant.Data.Entities.Documents.Services.Delivery;

namespace Assistant.Data.Entities.Documents.Services
{
    public class CostOfServiceItemEntity : DeliveryCostEntity
    {
        public CostOfServiceItemEntity(string lineId,
            long goodId,
            string articul,
            string goodName,
            string barcode,
            decimal? cost,
            decimal? discount,
            decimal? toPay) : base(goodId, articul, goodName, barcode, cost, discount, toPay)
        {
            LineId = lineId;
        }

        public string LineId { get; }
    }
}
