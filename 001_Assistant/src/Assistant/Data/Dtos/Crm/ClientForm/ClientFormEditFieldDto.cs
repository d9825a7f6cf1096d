/*
 * Form field with its selectable options, each an id and a label.
 */
using System.Collections.Generic;
using Assistant.Data.Dtos.Crm.Abstract;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm {
    public class ClientFormEditFieldDto : BaseClientFormFieldDto {
        [JsonProperty("values")]
        public List<Value> Values { get; set; }

        public class Value {
            [JsonProperty("id")]
            public int Id { get; set; }

            [JsonProperty("label")]
            public string Label { get; set; }

            /// <summary>
            /// Alias of Label, so "label" and "name" fill one value: with label "A" then name "B",
            /// the result is "B". Serializing repeats the value under both keys.
            /// </summary>
            [JsonProperty("name")]
            public string Name {
                get { return Label; }
                set { Label = value; }
            }
        }
    }
}
