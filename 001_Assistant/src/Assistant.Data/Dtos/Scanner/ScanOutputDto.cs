/*
 * Base scan result whose whole JSON form goes through ScanOutputJsonConverter. EntityType is read
 * through SafeEnumJsonConverter.
 */
using Assistant.Converters.Json;
using Assistant.Data.Enums.Scanner;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Scanner;

[JsonConverter(typeof(ScanOutputJsonConverter))]
public class ScanOutputDto
{
    [JsonConverter(typeof(SafeEnumJsonConverter<ScanEntityType>))]
    public ScanEntityType EntityType { get; set; }

    public string DeepLink { get; set; }
}
