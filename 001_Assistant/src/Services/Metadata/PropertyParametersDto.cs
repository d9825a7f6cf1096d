/*
 * Holds extra parameters of a section property, here an array of settlement id strings.
 */
namespace Assistant.Data.Dtos.Documents.Services.Metadata;

public class PropertyParametersDto
{
    public string[] PolygonSettlementIds { set; get; }
}
