/*
 * Immutable delivery address with settlement and street as id-name pairs, house, corps, entrance
 * and code strings, coordinates and a travel note.
 */
namespace Assistant.Data.Entities.Documents.Services
{
    public class ServicesAddressEntity
    {
        public ServicesAddressEntity(
            string settlementId,
            string settlementName,
            string streetId,
            string streetName,
            string houseNumber,
            string corps,
            string entrance,
            string code,
            string latitude,
            string longitude,
            string featuresOfRravel)
        {
            SettlementId = settlementId;
            SettlementName = settlementName;
            StreetId = streetId;
            StreetName = streetName;
            HouseNumber = houseNumber;
            Corps = corps;
            Entrance = entrance;
            Code = code;
            Latitude = latitude;
            Longitude = longitude;
            FeaturesOfRravel = featuresOfRravel;
        }

        /// <summary>
        /// Every part, ids included, is a string that may be null; nothing is validated.
        /// </summary>
        public string SettlementId { get; }

        public string SettlementName { get; }

        public string StreetId { get; }

        public string StreetName { get; }

        public string HouseNumber { get; }
        
        public string Corps { get; }

        public string Entrance { get; }

        public string Code { get; }

        /// <summary>
        /// Latitude and Longitude are kept as strings, so any numeric use needs parsing by the
        /// caller.
        /// </summary>
        public string Latitude { get; }

        public string Longitude { get; }
        
        public string FeaturesOfRravel { get; }
    }
}
