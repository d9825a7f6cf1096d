/*
 * Declares the current user's profile operations: reading the user and their photo string,
 * updating the profile, changing the password, and reading an employee's OTP secret by employee
 * id.
 */
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Sys.Profiles;
using Assistant.Data.Dtos.Sys.Verifications;

namespace Assistant.Services;

public interface IUserService
{
    Task<EmployeeSecretDto> GetOtpSecretByEmployeeIdAsync(long employeeId, CancellationToken cancellationToken);

    Task<UserDto> GetCurrentUserAsync(CancellationToken cancellationToken);

    Task<string> GetCurrentUserPhotoAsync(CancellationToken cancellationToken);

    Task<UserDto> UpdateUserAsync(UpdateUserDto updateUserDto, CancellationToken cancellationToken);

    /// <summary>
    /// The confirmation is passed separately from the new password.
    /// </summary>
    Task ChangePasswordAsync(string oldPassword, string newPassword, string confirmPassword, CancellationToken cancellationToken = default);
}
