/*
 * Client record from a client form response, mapped from upper-case JSON keys, with the linked
 * expert nested as ClientFormExpertDto.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm {
    public class ClientFormClientDto {
        [JsonProperty("NAME")]
        public string Name { get; set; }

        [JsonProperty("LAST_NAME")]
        public string LastName { get; set; }

        [JsonProperty("SECOND_NAME")]
        public string SecondName { get; set; }

        /// <summary>
        /// Kept as the raw string from JSON, so no date parsing or format check happens here.
        /// </summary>
        [JsonProperty("BIRTHDATE")]
        public string BirthDate { get; set; }

        [JsonProperty("PHONE_WORK")]
        public string PhoneWork { get; set; }

        [JsonProperty("EMAIL_WORK")]
        public string EmailWork { get; set; }

        /// <summary>
        /// Nullable, so an absent or null key stays distinct from 0; HasChildren and IsLpMember
        /// work the same way.
        /// </summary>
        [JsonProperty("HAS_CAR")]
        public int? HasCar { get; set; }

        [JsonProperty("HAS_CHILDREN")]
        public int? HasChildren { get; set; }

        [JsonProperty("GENDER")]
        public string Gender { get; set; }

        [JsonProperty("IS_LP_MEMBER")]
        public int? IsLpMember { get; set; }

        [JsonProperty("LP_TYPE")]
        public string LpType { get; set; }

        [JsonProperty("EXPERT")]
        public ClientFormExpertDto Expert { get; set; }
    }
}
