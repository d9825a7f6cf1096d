/*
 * Declares two customer bio lookups, one by phone number and one by a cymelorNumber string.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities.Customers;

namespace Assistant.Managers.Customers;

public interface ICustomersManager
{
    Task<CustomerBioEntity> GetCustomerByPhoneNumberAsync(string phone);

    Task<CustomerBioEntity> GetCustomerByCymelorNumberAync(string cymelorNumber);
}
