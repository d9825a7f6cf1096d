/*
 * Immutable user record tying an employee to an optional market id and market entity; the id and
 * the entity are stored independently, not derived from each other.
 */
namespace Assistant.Data.Entities.User;

public class UserEntity
{

    #region Properties

    public EmployeeEntity EmployeeEntity { get; }

    public long? MarketId { get; }
    public MarketEntity MarketEntity { get; }

    #endregion

    #region Constructor

    public UserEntity(EmployeeEntity employeeEntity, long? marketId, MarketEntity marketEntity)
    {
        EmployeeEntity = employeeEntity;
        MarketId = marketId;
        MarketEntity = marketEntity;
    }

    #endregion
}
