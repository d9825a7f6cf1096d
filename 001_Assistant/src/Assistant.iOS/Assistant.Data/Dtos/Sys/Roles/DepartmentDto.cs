/*
 * Department entry inside a role unit: just an id and its role ids.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Sys.Roles;

public class DepartmentDto
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("roleIds")]
    public List<int> RoleIds { get; set; }
}
