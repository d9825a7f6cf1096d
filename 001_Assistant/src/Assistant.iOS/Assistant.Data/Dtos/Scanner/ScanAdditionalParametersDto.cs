/*
 * Groups extra scan options; it holds only the good-scan parameters.
 */
namespace Assistant.Data.Dtos.Scanner;

public class ScanAdditionalParametersDto
{
    public ScanGoodParametersDto Good { get; set; }
}
