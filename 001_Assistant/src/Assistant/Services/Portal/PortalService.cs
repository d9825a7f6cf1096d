/*
 * Sends password-reset requests to the portal: one call asks for a reset for a phone number and
 * returns the server's result, and the other confirms the reset and returns nothing. Both
 * serialize their DTO to JSON, send it with PUT through the shared RestClient, and pass failed
 * responses to ReturnApiExceptionAsync with PortalErrorDto as the error shape.
 */
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Sys.Portal;
using Assistant.Exceptions;
using Assistant.Resources;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services.Portal
{
    public class PortalService : RenrilioRestService, IPortalService
    {
        public async Task<PasswordResetRequestResultDto> RequestPasswordResetAsync(PasswordResetPhoneRequestDto requestDto, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<PortalService>();
            var uri = RestResources.Portal.Password.RequestPasswordReset;
            var content = new StringContent(JsonConvert.SerializeObject(requestDto), Encoding.UTF8, "application/json");

            var response = await RestClient.SendAsync(HttpMethod.Put, uri, content, cancellationToken);
            if (response.IsSuccessStatusCode)
            {
                return await response.ReturnResultAsync<PasswordResetRequestResultDto, PortalErrorDto>();
            }

            // This check runs before the general error path, so a 404 is reported with a message
            // naming the phone number that was sent rather than with the server's error body.
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new ApiResourceNotFoundException(string.Format(Strings.AppPasswordResetInvalidPhone, requestDto.PhoneNumber));
            }

            await response.ReturnApiExceptionAsync<PortalErrorDto>();

            // This line is reached only if the error call above completes without throwing, and
            // the caller then gets null.
            return default;
        }

        public async Task ConfirmPasswordResetAsync(PasswordResetConfirmationRequestDto requestDto, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<PortalService>();
            var body = JsonConvert.SerializeObject(requestDto);
            var uri = RestResources.Portal.Password.ConfirmPasswordReset;
            var content = new StringContent(body, Encoding.UTF8, "application/json");

            var response = await RestClient.SendAsync(HttpMethod.Put, uri, content, cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                await response.ReturnApiExceptionAsync<PortalErrorDto>();
            }
        }
    }
}
