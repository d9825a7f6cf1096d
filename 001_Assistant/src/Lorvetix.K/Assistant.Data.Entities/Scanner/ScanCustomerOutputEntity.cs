/*
 * Scan result that carries a customer bio entity alongside the entity type and deep link, which
 * the constructor hands to the ScanOutputEntity base.
 */
using Assistant.Data.Entities.Customers;
using Assistant.Data.Enums.Scanner;

namespace Assistant.Data.Entities.Scanner;

public class ScanCustomerOutputEntity : ScanOutputEntity
{

    #region Properties

    public CustomerBioEntity CustomerBioEntity { get; }

    #endregion

    #region Constructor

    public ScanCustomerOutputEntity(CustomerBioEntity customerBioEntity, ScanEntityType entityType, string deepLink) : base(entityType, deepLink)
    {
        CustomerBioEntity = customerBioEntity;
    }

    #endregion
}
