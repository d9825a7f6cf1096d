/*
 * Aggregates role data: units with their role ids, the full role list and an at-work flag.
 * AccessDataWarnings is read from the "allWarnings" JSON key, not from a key matching its name.
 */
using System.Collections.Generic;
using Assistant.Data.Enums;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Sys.Roles
{
    public class RolesDto
    {
        [JsonProperty("units")]
        public List<UnitDto> Units { get; set; }
        
        [JsonProperty("allRoles")]
        public List<AllRoleDto> AllRoles { get; set; }

        [JsonProperty("isAtWork")]
        public bool IsAtWork { get; set; }

        [JsonProperty("allWarnings")]
        public EmployeeAccessDataWarnings[] AccessDataWarnings { get; set; }
    }
}
