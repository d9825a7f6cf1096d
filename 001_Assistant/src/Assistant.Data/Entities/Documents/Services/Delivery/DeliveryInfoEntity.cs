/*
 * Immutable delivery details for a services document: the address, delivery and lift flags, floor
 * and apartment as strings, an optional lift type, and the date-and-type record.
 */
namespace Assistant.Data.Entities.Documents.Services.Delivery
{
    public class InfoEntity
    {
        public InfoEntity(ServicesAddressEntity address, 
            bool hasDelivery,
            bool hasLift,
            string floor,
            string apartment,
            long? liftTypeId,
            string liftTypeName,
            DeliveryDateTypeEntity dateAndTypeOfDelivery)
        {
            Address = address;
            HasDelivery = hasDelivery;
            HasLift = hasLift;
            Floor = floor;
            Apartment = apartment;
            LiftTypeId = liftTypeId;
            LiftTypeName = liftTypeName;
            DateAndTypeOfDelivery = dateAndTypeOfDelivery;
        }

        public ServicesAddressEntity Address { get; }
        
        public bool HasDelivery { get; }

        public bool HasLift { get; }
        
        public string Floor { get; }
        
        public string Apartment { get; }
        
        /// <summary>
        /// LiftTypeId is nullable while LiftTypeName is a plain string; the constructor ties
        /// neither of them to HasLift.
        /// </summary>
        public long? LiftTypeId { get; }

        public string LiftTypeName { get; }
        
        public DeliveryDateTypeEntity DateAndTypeOfDelivery { get; }
    }
}
