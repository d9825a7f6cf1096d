/*
 * JSON data object for the outcome of a document status action, mapping camelCase keys to document
 * and employee ids, status, execution code and message.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Enums.Documents;

public class DocumentStatusActionResultDto
{
    [JsonProperty("documentId")] public long DocumentId { get; set; }

    [JsonProperty("employeeId")] public long EmployeeId { get; set; }

    [JsonProperty("status")] public int Status { get; set; }

    [JsonProperty("executionCode")] public int ExecutionCode { get; set; }

    [JsonProperty("message")] public string Message { get; set; }
}
