/*
 * Form field holding its current value as object, read and written through ObjectOrStringConverter
 * with ClientFormEditFieldDto.Value as its type argument.
 */
using Assistant.Converters.Json;
using Assistant.Data.Dtos.Crm.Abstract;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm {
    public class ClientFormFieldDto : BaseClientFormFieldDto {
        [JsonProperty("value")]
        [JsonConverter(typeof(ObjectOrStringConverter<ClientFormEditFieldDto.Value>))]
        public object Value { get; set; }
    }
}
