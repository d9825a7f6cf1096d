/*
 * Maps a sub-department record from JSON. ParentId and DepartmentTypeId refer to other records by
 * id, and Level is a plain integer. A missing key leaves the field at 0 or false.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Organization.Structure;

public class SubDepartmentDto
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("parentId")]
    public long ParentId { get; set; }

    [JsonProperty("departmentTypeId")]
    public long DepartmentTypeId { get; set; }

    [JsonProperty("level")]
    public int Level { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("fullName")]
    public string FullName { get; set; }

    [JsonProperty("code")]
    public string Code { get; set; }

    [JsonProperty("isGood")]
    public bool IsGood { get; set; }

    [JsonProperty("isDeleted")]
    public bool IsDeleted { get; set; }
}
