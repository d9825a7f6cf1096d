/*
 * Looks up a customer's bio by phone number or by cymelor number with GET requests. Chosen API
 * failures are rewritten as ApiResourceNotFoundException, so callers handle a missing customer one
 * way. The phone lookup maps a BAD_REQUEST_ERROR to a message that carries the phone. The cymelor
 * lookup maps NotFoundException to a generic not-found message, and any other failure passes
 * through unchanged.
 */
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Customers;
using Assistant.Data.Enums;
using Assistant.Exceptions;
using Assistant.Resources;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;

namespace Assistant.Services.Customers
{
    public class CustomersService : RenrilioRestService, ICustomersService
    {
        /// <inheritdoc/>
        public async Task<CustomerBioDto> GetCustomerByPhoneNumberAsync(string phone,
            CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<CustomersService>();

            var url = RestResources.Customers.CustomerFromPhone(phone);
            var response = await RestClient.SendAsync(HttpMethod.Get, url, cancellationToken: cancellationToken);

            try
            {
                return await response.ReturnResultAsync<CustomerBioDto, ErrorDto>();
            }
            catch (ApiException e) when (e.Error is ErrorDto { ErrorType: ErrorType.BAD_REQUEST_ERROR })
            {
                // Only a BAD_REQUEST_ERROR carried as an ErrorDto reaches here. The phone is
                // formatted into the localized message so the caller can see which number failed.
                throw new ApiResourceNotFoundException(string.Format(Strings.AppPasswordResetInvalidPhone, phone));
            }
        }

        /// <inheritdoc />
        public async Task<CustomerBioDto> GetCustomerByCymelorNumberAync(string cymelorNumber,
            CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<CustomersService>();

            var url = RestResources.Customers.CustomerFromCymelor(cymelorNumber);
            var response = await RestClient.SendAsync(HttpMethod.Get, url, cancellationToken: cancellationToken);

            // Only NotFoundException is translated below, and other failures from reading the
            // response pass through.
            try
            {
                return await response.ReturnResultAsync<CustomerBioDto, ErrorDto>();
            }
            catch (NotFoundException)
            {
                throw new ApiResourceNotFoundException(string.Format(Strings.NotFound));
            }
        }
    }
}
