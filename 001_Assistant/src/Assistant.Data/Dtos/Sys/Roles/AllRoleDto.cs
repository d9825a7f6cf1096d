/*
 * Role record from JSON with an integer id, a name, and its permissions as a list of
 * PermissionDto.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Sys.Roles
{
    public class AllRoleDto
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("permissions")]
        public List<PermissionDto> Permissions { get; set; }
    }
}
