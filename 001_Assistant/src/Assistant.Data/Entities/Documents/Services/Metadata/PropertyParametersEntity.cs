/*
 * Wraps an array of polygon settlement id strings for a section property; the array reference is
 * stored as passed.
 */
namespace Assistant.Data.Entities.Documents.Services.Metadata
{
    public class PropertyParametersEntity
    {
        public PropertyParametersEntity(string[] polygonSettlementIds)
        {
            PolygonSettlementIds = polygonSettlementIds;
        }
        public string[] PolygonSettlementIds { get; }
    }
}
