/*
 * One form rule: when the field IfFieldCode is compared with IfValue by IfValueOperation, DoAction
 * applies to DoFieldCode. All five parts stay plain strings and are not checked here.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm {
    public class ClientFormFieldConditionDto {
        [JsonProperty("ifFieldCode")]
        public string IfFieldCode { get; set; }

        [JsonProperty("ifValue")]
        public string IfValue { get; set; }

        [JsonProperty("ifValueOperation")]
        public string IfValueOperation { get; set; }

        [JsonProperty("doFieldCode")]
        public string DoFieldCode { get; set; }

        [JsonProperty("doAction")]
        public string DoAction { get; set; }
    }
}
