/*
 * Common base of client form field DTOs: type, code, required flag and label. Type is read through
 * SafeEnumJsonConverter for ClientFormFieldType instead of the default enum handling.
 */
using Assistant.Converters.Json;
using Assistant.Data.Enums.ClientForm;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.Abstract
{
    public abstract class BaseClientFormFieldDto
    {
        [JsonProperty("type"), JsonConverter(typeof(SafeEnumJsonConverter<ClientFormFieldType>))]
        public ClientFormFieldType Type { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("required")]
        public bool Required { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }
    }
}
