/*
 * Holds three shipment texts, for transfer to warehouse, delivery to the buyer and current status,
 * all kept as plain strings rather than dates or enums.
 */
namespace Assistant.Data.Entities.Documents.Services
{
    public class ServiceShipmentInfoEntity
    {
        public ServiceShipmentInfoEntity(string transferToWarehouse, string deliveryToTheBuyer, string currentStatus)
        {
            TransferToWarehouse = transferToWarehouse;
            DeliveryToTheBuyer = deliveryToTheBuyer;
            CurrentStatus = currentStatus;
        }

        public string TransferToWarehouse { get; }

        public string DeliveryToTheBuyer { get; }

        public string CurrentStatus { get; }
    }
}
