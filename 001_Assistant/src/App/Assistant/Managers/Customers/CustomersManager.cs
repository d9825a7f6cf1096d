/*
 * Looks up a customer bio either by phone number or by a cymelor number. Each call logs a trace,
 * forwards the value with the connectivity cancellation token, and maps the service reply through
 * CustomersMapper.
 */
using Assistant.Data.Entities.Customers;
using Assistant.Mappers;
using Assistant.Services.Customers;
using RENRILIO.Dialog;
using RENRILIO.Platform;
using RENRILIO.Reporting;

namespace Assistant.Managers.Customers;

public class CustomersManager : ICustomersManager
{
    private readonly ICustomersService _customersService;
    private readonly IConnectivityService _connectivityService;

    public CustomersManager(ICustomersService customersService, IConnectivityService connectivityService, IDialog dialog)
    {
        _customersService = customersService;
        _connectivityService = connectivityService;
    }

    public async Task<CustomerBioEntity> GetCustomerByPhoneNumberAsync(string phone)
    {
        RenrilioLogger.Trace<CustomersManager>();
        // The service is awaited inside the Map call, so mapping happens only after the reply
        // arrives.
        return CustomersMapper.Map(await _customersService.GetCustomerByPhoneNumberAsync(phone, _connectivityService.InternetConnectionCancellationToken));
    }

    public async Task<CustomerBioEntity> GetCustomerByCymelorNumberAync(string cymelorNumber)
    {
        RenrilioLogger.Trace<CustomersManager>();
        return CustomersMapper.Map(await _customersService.GetCustomerByCymelorNumberAync(cymelorNumber, _connectivityService.InternetConnectionCancellationToken));
    }
}
