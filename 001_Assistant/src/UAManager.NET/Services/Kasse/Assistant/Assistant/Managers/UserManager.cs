/*
 * Forwards user-profile calls to the user service, always with the internet-connection
 * cancellation token, and maps the replies into entities. It fetches the OTP secret, the current
 * user and the photo, updates the user's market and changes the password. UserContext calls this
 * class when it has no cached user, photo or secret, and when the market changes.
 */
using System.Threading.Tasks;
using Assistant.Data.Dtos.Sys.Profiles;
using Assistant.Data.Entities;
using Assistant.Data.Entities.User;
using Assistant.Mappers;
using Assistant.Services;
using RENRILIO.Platform;
using RENRILIO.Reporting;

namespace Assistant.Managers
{
	public class UserManager : IUserManager
	{
		readonly IUserService _userService;
		readonly IConnectivityService _connectivityService;

		public UserManager(IUserService userService, IConnectivityService connectivityService)
		{
			_userService = userService;
			_connectivityService = connectivityService;
		}

		public async Task<EmployeeSecretEntity> GetOtpSecretByEmployeeIdAsync(long employeeId)
		{
			RenrilioLogger.Trace<UserManager>(nameof(GetOtpSecretByEmployeeIdAsync));

			var response = await _userService.GetOtpSecretByEmployeeIdAsync(employeeId, _connectivityService.InternetConnectionCancellationToken);

			// Only the secret hash, TOTP size and TOTP lifetime are copied. UserContext serializes
			// this entity into secure storage.
			var employeeSecret = new EmployeeSecretEntity
			{
				SecretHash = response.SecretHash,
				TotpSize = response.TotpSize,
				TotpLifetime = response.TotpLifetime
			};
			return employeeSecret;
		}

		public async Task<UserEntity> GetCurrentUserAsync()
		{
			RenrilioLogger.Trace<UserManager>(nameof(GetCurrentUserAsync));

			var userDto = await _userService.GetCurrentUserAsync(_connectivityService.InternetConnectionCancellationToken);
			return UserMapper.Map(userDto);
		}

		public async Task<string> GetCurrentUserPhotoAsync()
		{
			RenrilioLogger.Trace<UserManager>(nameof(GetCurrentUserPhotoAsync));

			// The photo string is returned as the service gives it. UserContext stores it in
			// Preferences as the user's photo.
			return await _userService.GetCurrentUserPhotoAsync(_connectivityService.InternetConnectionCancellationToken);
		}

		public async Task<UserEntity> UpdateUserAsync(long marketId)
		{
			RenrilioLogger.Trace<UserManager>(nameof(marketId));

			// Only the market id is sent. The reply is mapped into a full user entity, which
			// UserContext then saves as the current user.
			var update = new UpdateUserDto
			{
				MarketId = marketId
			};

			var responseUser = await _userService.UpdateUserAsync(update, _connectivityService.InternetConnectionCancellationToken);
			return UserMapper.Map(responseUser);
		}
		
		public async Task ChangePasswordAsync(string oldPassword, string newPassword, string confirmPassword)
		{
			RenrilioLogger.Trace<UserManager>(nameof(ChangePasswordAsync));

			// All three password values go to the service as given. This method does not compare
			// the new and confirm values.
			await _userService.ChangePasswordAsync(oldPassword, newPassword, confirmPassword, _connectivityService.InternetConnectionCancellationToken);
		}
	}
}
