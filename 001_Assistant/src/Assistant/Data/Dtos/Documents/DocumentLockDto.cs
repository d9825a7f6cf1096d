/*
 * Describes the lock on a document as JSON. It names the document and the employee holding the
 * lock, with the employee's contact, unit, department and position. It also carries the
 * DocumentLockState plus an execution code and a message.
 */
using Assistant.Data.Enums.Catalog;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents;

public class DocumentLockDto
{
    [JsonProperty("documentId")]
    public long DocumentId { get; set; }

    [JsonProperty("documentName")]
    public string DocumentName { get; set; }

    /// <summary>
    /// Bound to the key "empoyeeId" exactly as written, separate from the "employee..." keys below,
    /// so each group is matched by its own spelling.
    /// </summary>
    [JsonProperty("empoyeeId")]
    public long EmpoyeeId { get; set; }

    [JsonProperty("status")]
    public DocumentLockState Status { get; set; }

    [JsonProperty("executionCode")]
    public int ExecutionCode { get; set; }
    
    [JsonProperty("message")]
    public string Message { get; set; }

    [JsonProperty("employeeName")]
    public string EmployeeName { get; set; }

    [JsonProperty("employeePhone")]
    public string EmployeePhone { get; set; }

    [JsonProperty("employeeUnitId")]
    public long EmployeeUnitId { get; set; }

    [JsonProperty("employeeDepartment")]
    public string EmployeeDepartment { get; set; }

    [JsonProperty("employeePosition")]
    public string EmployeePosition { get; set; }
}
