/*
 * Customer profile read from JSON: name parts, phone, bonus card number, barcode and type,
 * balances, and the card expiry and deleted flag.
 */
using System;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Customers {
    public class CustomerBioDto {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("surname")]
        public string Surname { get; set; }
        [JsonProperty("patronymic")]
        public string Patronymic { get; set; }
        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }
        [JsonProperty("bonusCardNumber")]
        public string BonusCardNumber { get; set; }
        [JsonProperty("bonusCardBarcode")]
        public string BonusCardBarcode { get; set; }
        /// <summary>
        /// The amounts are doubles, not decimals, so fractional sums follow binary floating-point
        /// rounding.
        /// </summary>
        [JsonProperty("ballanceAmountNds")]
        public double BallanceAmountNds { get; set; }
        [JsonProperty("bonusObtainedTotal")]
        public double BonusObtainedTotal { get; set; }
        [JsonProperty("bonusObtainedAvailable")]
        public double BonusObtainedAvailable { get; set; }
        /// <summary>
        /// Not nullable. An absent key leaves default(DateTimeOffset), while an explicit null makes
        /// Newtonsoft deserialization fail.
        /// </summary>
        [JsonProperty("expired")]
        public DateTimeOffset Expired { get; set; }
        [JsonProperty("isCardDeleted")]
        public bool IsCardDeleted { get; set; }
        [JsonProperty("cardTypeName")]
        public string CardTypeName { get; set; }
    }
}
