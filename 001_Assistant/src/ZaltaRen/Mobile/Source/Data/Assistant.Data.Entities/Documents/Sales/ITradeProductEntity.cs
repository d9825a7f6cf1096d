/*
 * Updatable product with NDS type, NDS value and a request flag. All three are set together
 * through one method.
 */
namespace Assistant.Data.Entities.Documents.Sales;

public interface ITradeProductEntity: IUpdatableProductEntity
{
    long NdsTypeId { get; }

    decimal NdsValue { get; }

    bool IsForRequest { get; }

    void SetTradeProperties(long ndsTypeId, decimal ndsValue, bool isForRequest);
}
