/*
 * Implements IErrorDto for portal responses, binding the PascalCase keys ErrorCode, ErrorName and
 * ErrorMessage explicitly.
 */
using RENRILIO.Data.Dtos;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos;

public class PortalErrorDto : IErrorDto
{
    [JsonProperty("ErrorCode")]
    public int ErrorCode { get; set; }

    [JsonProperty("ErrorName")]
    public string ErrorName { get; set; }

    [JsonProperty("ErrorMessage")]
    public string ErrorMessage { get; set; }
}
