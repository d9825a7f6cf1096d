/*
 * Names a market store by id and type, with a HasWms flag.
 */
namespace Assistant.Data.Entities.Documents.Sales;

public class MarketStoreEntity(long id, string name, string companyName, long storeTypeId, bool hasWms)
{
    public long Id { get; } = id;

    public string Name { get; } = name;

    public string CompanyName { get; } = companyName;

    public long StoreTypeId { get; } = storeTypeId;

    public bool HasWms { get; } = hasWms;

    /// <summary>
    /// Joins the company and store names, so company A and store B give "A - B".
    /// </summary>
    public override string ToString() => CompanyName + " - " + Name;
}
