using System.Threading.Tasks;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.User;

namespace Assistant.Managers
{
    public interface IUserManager
    {
        /// <summary>
        /// Method to return otp secret by employee id
        /// </summary>
        /// <param name="employeeId">Employee id</param>
        /// <returns>OtP secret</returns>
        Task<EmployeeSecretEntity> GetOtpSecretByEmployeeIdAsync(long employeeId);

        Task<UserEntity> GetCurrentUserAsync();

        Task<string> GetCurrentUserPhotoAsync();

        /// <summary>
        /// Takes only a market id and returns the user entity as updated.
        /// </summary>
        Task<UserEntity> UpdateUserAsync(long marketId);

        /// <summary>
        /// All three password strings are passed through. This signature does not compare the new
        /// and confirm values.
        /// </summary>
        Task ChangePasswordAsync(string oldPassword, string newPassword, string confirmPassword);
    }
}
