/*
 * Unit entry holding role ids and departments. DepartmentDto here resolves to the Sys.Roles type
 * in the same namespace, which holds only an id and role ids.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Sys.Roles
{
    public class UnitDto
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        
        [JsonProperty("roleIds")]
        public List<int> RoleIds { get; set; }

        [JsonProperty("departments")]
        public List<DepartmentDto> Departments { get; set; }

        [JsonProperty("isAtWork")]
        public bool IsAtWork { get; set; }
    }
}
