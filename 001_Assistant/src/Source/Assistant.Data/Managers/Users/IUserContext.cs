/*
 * Declares the current user's session: a nullable user id, phone and work flags as read-only
 * properties, and permissions with a getter and setter. It also covers the user record, with an
 * option to bypass the storage cache, market and device id updates, clearing, logout, and syncing
 * or reading the stored OTP secret.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities;
using Assistant.Data.Entities.User;
using Assistant.Services;

namespace Assistant.Managers
{
    public interface IUserContext
    {
        bool ClosestMarketCheckEnabled { get; }
        long? UserId { get; }

        string PhoneNumber { get; }

        public bool IsAtWork { get; }

        UserAccessPermissionEntity GetCurrentUserPermissions();

        void SetCurrentUserPermissions(UserAccessPermissionEntity userAccessPermissionEntity);

        Task<UserEntity> GetCurrentUserAsync(bool ignoreStorageCache = false);

        Task<string> GetCurrentUserPhotoAsync();

        Task UpdateMarketAndDeviceIdAsync(long marketId);

        Task ClearCurrentUserAsync();

        Task LogoutAsync();

        Task SyncOtpSecretAsync();

        Task<EmployeeSecretEntity> GetOtpSecretFromStorageAsync();
    }
}
