
/*
 * Names the metadata value types and the field keys used for service documents, grouped in two
 * nested classes of string constants. Type lists the kinds a metadata field can have, such as
 * string, phone number, date, city or select. ServiceDocuments lists key names for customer and
 * receiver details, payment, delivery time and kind, address parts, quantities and totals.
 */
namespace Assistant.Common;

public class MetadataConstants
{
    /// <summary>
    /// Type names are lowercase, in camel case where they join words, such as phoneNumber.
    /// </summary>
    public class Type
    {
        public const string StringType = "string";
        public const string PhoneNumberType = "phoneNumber";
        public const string BoolType = "bool";
        public const string DateType = "date";
        public const string TimeType = "time";
        public const string CityType = "city";
        public const string StreetType = "street";
        public const string SelectType = "select";
    }

    /// <summary>
    /// Key casing is mixed. Most keys are PascalCase like SettlementId, while agentId,
    /// deliveryTimeFrom, lifting, intercomCode and quantity start lowercase, so each key must be
    /// used exactly as written wherever lookups compare case.
    /// </summary>
    public class ServiceDocuments
    {
        public const string SettlementIdKey = "SettlementId";
        public const string CustomerSurnameKey = "CustomerSurname";
        public const string CustomerNameKey = "CustomerName";
        public const string CustomerPatronymicKey = "CustomerPatronymic";
        /// <summary>
        /// Customer and receiver each have parallel surname, name, patronymic, first phone and
        /// second phone keys.
        /// </summary>
        public const string CustomerPhoneNumberFirstKey = "CustomerPhoneNumberFirst";
        public const string CustomerPhoneNumberSecondKey = "CustomerPhoneNumberSecond";
        public const string ReceiverSurnameKey = "ReceiverSurname";
        public const string ReceiverNameKey = "ReceiverName";
        public const string ReceiverPatronymicKey = "ReceiverPatronymic";
        public const string ReceiverPhoneNumberFirstKey = "ReceiverPhoneNumberFirst";
        public const string ReceiverPhoneNumberSecondKey = "ReceiverPhoneNumberSecond";
        public const string AgentIdKey = "agentId";
        public const string CustomerAndReceiverDataMatchKey = "customerAndReceiverDataMatch";
        public const string PaymentTypeIdKey = "PaymentTypeId";
        public const string DiscountKey = "Discount";
        public const string CostKey = "Cost";
        /// <summary>
        /// Delivery time is stored as a pair of keys, a from value and a to value.
        /// </summary>
        public const string DeliveryTimeFromKey = "deliveryTimeFrom";
        public const string DeliveryTimeToKey = "deliveryTimeTo";
        public const string IdKey = "Id";
        public const string NameKey = "Name";
        public const string LiftingKey = "lifting";
        public const string DeliveryKindKey = "DeliveryKind";
        public const string DocIdsKey = "DocIds";
        public const string TimeKey = "Time";
        public const string DeliveryTypeIdKey = "DeliveryTypeId";
        public const string DateKey = "Date";
        public const string PaymentKey = "Payment";
        public const string ServicePaymentTypeIdKey = "servicePaymentTypeId";
        public const string ServicePaymentMethodIdKey = "servicePaymentMethodId";
        /// <summary>
        /// Address keys split a location into street id, building, corps, entrance, floor and
        /// apartment, with lift type and intercom code kept alongside them.
        /// </summary>
        public const string StreetIdKey = "StreetId";
        public const string BuildingKey = "Building";
        public const string EntranceKey = "Entrance";
        public const string FloorKey = "Floor";
        public const string ApartmentKey = "Apartment";
        public const string LiftTypeIdKey = "LiftTypeId";
        public const string CorpsKey = "Corps";
        public const string FeaturesOfTravelKey = "featuresOfTravel";
        public const string IntercomCodeKey = "intercomCode";
        public const string IsOpenDateKey = "IsOpenDate";
        public const string QuantityKey = "quantity";
        public const string TotalSumKey = "TotalSum";
    }
}
