/*
 * Body for creating a client form: client phone, manager id, an optional form id and a dictionary
 * of field values keyed by string.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm.Create;

public class ClientFormRequestBodyDto
{
    public ClientFormRequestBodyDto(string clientPhone, long managerId, long? formId, Dictionary<string, object> fields)
    {
        ClientPhone = clientPhone;
        ManagerId = managerId;
        FormId = formId;
        Fields = fields;
    }
    
    [JsonProperty("clientPhone")]
    public string ClientPhone { get; set; }

    [JsonProperty("managerId")]
    public long ManagerId { get; set; }

    /// <summary>
    /// Nullable; with default Newtonsoft settings a null FormId is written as JSON null rather than
    /// left out.
    /// </summary>
    [JsonProperty("formId")]
    public long? FormId { get; set; }

    /// <summary>
    /// Values are typed as object, so each one is serialized according to its runtime type.
    /// </summary>
    [JsonProperty("fields")]
    public Dictionary<string, object> Fields { get; set; }
}
