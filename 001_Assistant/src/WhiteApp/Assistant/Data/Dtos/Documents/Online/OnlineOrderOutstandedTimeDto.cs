/*
 * Current and maximum durations; Newtonsoft writes TimeSpan as text such as "00:15:00" for fifteen
 * minutes.
 */
using Newtonsoft.Json;
using System;

namespace Assistant.Data.Dtos.Documents.Online;

public class OnlineOrderOutstandedTimeDto
{
    [JsonProperty("current")]
    public TimeSpan Current { get; set; }

    [JsonProperty("max")]
    public TimeSpan Max { get; set; }
}
