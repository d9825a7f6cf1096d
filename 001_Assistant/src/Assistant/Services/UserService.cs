/*
 * Fetches and updates the current user's profile and photo, reads an employee's OTP secret, and
 * changes the password, all through the shared RestClient. Profile reads and writes share one
 * resource, read with GET and written with PUT, and both return a deserialized UserDto. The
 * password change returns nothing and only inspects failed responses.
 */
using Assistant.Common;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Sys.Portal;
using Assistant.Data.Dtos.Sys.Profiles;
using Assistant.Data.Dtos.Sys.Verifications;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services
{
    public class UserService : RenrilioLocalizableRestService, IUserService
    {
        public async Task<EmployeeSecretDto> GetOtpSecretByEmployeeIdAsync(long employeeId, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<UserService>();
            var url = RestResources.System.Verifications.GetOtpSecretByEmployeeId(employeeId);

            var response = await RestClient.SendAsync(HttpMethod.Get, url, cancellationToken: cancellationToken);
            // Unlike the other calls in this class, the result is read with no ErrorDto type
            // argument, so a failed body goes through that overload's own handling.
            return await response.ReturnResultAsync<EmployeeSecretDto>();
        }

        public async Task<UserDto> GetCurrentUserAsync(CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<UserService>();
            var uri = RestResources.System.Profiles.Profile;

            var response = await RestClient.SendAsync(HttpMethod.Get, uri, cancellationToken: cancellationToken);
            return await response.ReturnResultAsync<UserDto, ErrorDto>();
        }

        public async Task<string> GetCurrentUserPhotoAsync(CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<UserService>();
            var uri = RestResources.System.Profiles.Photo;

            var response = await RestClient.SendAsync(HttpMethod.Get, uri, cancellationToken: cancellationToken);
            // The photo body is deserialized as a string, not as raw bytes.
            return await response.ReturnResultAsync<string, ErrorDto>();
        }

        public async Task<UserDto> UpdateUserAsync(UpdateUserDto updateUserDto, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<UserService>();
            var stringContent = new StringContent(JsonConvert.SerializeObject(updateUserDto), Encoding.UTF8, "application/json");
            var uri = RestResources.System.Profiles.Profile;

            // Uses the same resource as GetCurrentUserAsync, sent with PUT and a JSON body, and
            // the response is read into UserDto.
            var response = await RestClient.SendAsync(HttpMethod.Put, uri, stringContent, cancellationToken);
            return await response.ReturnResultAsync<UserDto, ErrorDto>();
        }

        public async Task ChangePasswordAsync(string oldPassword, string newPassword, string confirmPassword, CancellationToken cancellationToken = default)
        {
            RenrilioLogger.Trace<UserService>();
            // The three values are wrapped in ChangePasswordDto exactly as given; the new and
            // confirm values are not compared here.
            var stringContent = new StringContent(JsonConvert.SerializeObject(new ChangePasswordDto(oldPassword, newPassword, confirmPassword)), Encoding.UTF8, "application/json");

            var uri = RestResources.Portal.Password.ChangePassword;
            var response = await RestClient.SendAsync(HttpMethod.Put, uri, stringContent, cancellationToken);
            // A successful response carries nothing needed, so only failures are examined and
            // passed to ReturnApiExceptionAsync with ErrorDto.
            if (!response.IsSuccessStatusCode)
            {
                await response.ReturnApiExceptionAsync<Data.Dtos.ErrorDto>();
            }
        }
    }
}
