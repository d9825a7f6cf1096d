/*
 * Declares two lookups that return a customer's bio, one by phone number and one by a Cymelor
 * number string.
 */
using Assistant.Data.Dtos.Customers;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services.Customers;

public interface ICustomersService
{
    Task<CustomerBioDto> GetCustomerByPhoneNumberAsync(string phone, CancellationToken cancellationToken);

    Task<CustomerBioDto> GetCustomerByCymelorNumberAync(string cymelorNumber, CancellationToken cancellationToken);
}
