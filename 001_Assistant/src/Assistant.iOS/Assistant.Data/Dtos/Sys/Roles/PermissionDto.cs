/*
 * Permission record with an integer id and a name bound from JSON.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Sys.Roles
{
    public class PermissionDto
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
