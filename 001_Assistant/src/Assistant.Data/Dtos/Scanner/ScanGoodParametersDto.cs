/*
 * Holds two optional flags for good scans; null leaves a flag unset.
 */
namespace Assistant.Data.Dtos.Scanner;

public class ScanGoodParametersDto
{
    public bool? AllowAut { get; set; }

    public bool? AlwaysReturnMain { get; set; }
}
