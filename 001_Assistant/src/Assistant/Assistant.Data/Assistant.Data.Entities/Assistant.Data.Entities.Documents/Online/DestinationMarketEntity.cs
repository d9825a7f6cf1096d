/*
 * Holds a read-only description of a destination market, set once through the primary constructor:
 * ids, company and store names, address, store type, the main and linked market ids with their
 * prefixes, and the HasWms flag. No property can change after construction.
 */
namespace Assistant.Data.Entities.Documents.Online;

public class DestinationMarketEntity(long id, string imgcol, long code, string companyName, string name, string address, long storeTypeId, long marketId, long linkedMarketId, string mainMarketPrefix, string linkedMarketPrefix, bool hasWms)
{
    public long Id { get; } = id;

    public string Imgcol { get; } = imgcol;

    public long Code { get; } = code;

    public string CompanyName { get; } = companyName;

    public string Name { get; } = name;

    public string Address { get; } = address;

    public long StoreTypeId { get; } = storeTypeId;

    public long MarketId { get; } = marketId;

    public long LinkedMarketId { get; } = linkedMarketId;

    public string MainMarketPrefix { get; } = mainMarketPrefix;

    public string LinkedMarketPrefix { get; } = linkedMarketPrefix;

    public bool HasWms { get; } = hasWms;
}
