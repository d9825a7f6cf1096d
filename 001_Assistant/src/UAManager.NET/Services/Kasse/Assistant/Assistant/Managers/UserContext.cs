/*
 * Keeps the signed-in user's state across app runs. The user entity and the permissions are stored
 * as JSON in Preferences, the photo is stored there as a string, and the OTP secret is kept in
 * secure storage. GetCurrentUserAsync first checks memory, then Preferences, then the server, and
 * saves what it fetches. Logout clears the user keys, the secret and several local database
 * tables, then wipes Preferences while keeping language, onboarding and base-URL settings.
 * ClosestMarketCheckEnabled starts true, turns false after a market update and turns true again on
 * logout.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Domain;
using Assistant.Data.Entities;
using Assistant.Data.Entities.User;
using Assistant.Database.RealmImpl;
using Assistant.Environment;
using RENRILIO.Authorization.Managers;
using RENRILIO.Database;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Extensions;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

namespace Assistant.Managers
{
	public class UserContext : IUserContext
	{
		const string CurrentUserKey = "CurrentUser";
		const string CurrentUserPermissionsKey = "CurrentUserPermissions";
		const string CurrentUserPhotoKey = "CurrentUserPhoto";
		const string OtpSecretKey = "OtpSecret";

		readonly IUserManager _userManager;
		readonly ITokenManager _tokenManager;
		readonly IDatabaseContext<SafeRealmAsyncConnection> _databaseContext;
		readonly ISecureStorage _secureStorage;

		UserEntity _userEntity;
		string _userPhotoBase64;

		public UserContext(IUserManager userManager, ITokenManager tokenManager, IDatabaseContext<SafeRealmAsyncConnection> databaseContext, ISecureStorage secureStorage)
		{
			_userManager = userManager;
			_tokenManager = tokenManager;
			_databaseContext = databaseContext;
			_secureStorage = secureStorage;
			ClosestMarketCheckEnabled = true;
		}

		public bool ClosestMarketCheckEnabled { get; private set; }

		public long? UserId => _userEntity?.EmployeeEntity?.Id;

		public string PhoneNumber => _userEntity?.EmployeeEntity?.PhoneNumber;

		/// <summary>
		/// This is set only by SetCurrentUserPermissions, so it stays false until permissions are
		/// saved in this session, even if stored permissions say otherwise.
		/// </summary>
		public bool IsAtWork { get; private set; }

		public UserAccessPermissionEntity GetCurrentUserPermissions()
		{
			var value = Preferences.Get(CurrentUserPermissionsKey, null);
			// Missing or empty stored permissions give an entity with null permissions and
			// IsAtWork true.
			if (value == null || value.IsEmpty())
			{
				return new UserAccessPermissionEntity(null, true);
			}
			var userAccessPermissionEntity = JsonConvert.DeserializeObject<UserAccessPermissionEntity>(value);

			// A stored permission value of 0 is rebuilt with null permissions, keeping IsAtWork
			// and the warnings. If the JSON deserializes to null, the comparison is false and null
			// is returned.
			if ((int?) userAccessPermissionEntity?.SerializeReadyPermission == 0)
			{
				return new UserAccessPermissionEntity(null, userAccessPermissionEntity.IsAtWork, userAccessPermissionEntity.AccessDataWarnings);
			}

			return userAccessPermissionEntity;
		}

		public void SetCurrentUserPermissions(UserAccessPermissionEntity userAccessPermissionEntity)
		{
			IsAtWork = userAccessPermissionEntity.IsAtWork;
			var value = JsonConvert.SerializeObject(userAccessPermissionEntity);
			Preferences.Set(CurrentUserPermissionsKey, value);
		}

		public async Task<EmployeeSecretEntity> GetOtpSecretFromStorageAsync()
		{
			var secretSerialized = await _secureStorage.GetAsync(OtpSecretKey);
			var secret = JsonConvert.DeserializeObject<EmployeeSecretEntity>(secretSerialized);
			return secret;
		}

		public async Task SyncOtpSecretAsync()
		{
			// The secret is looked up by the employee id of the cached or stored user, then saved
			// to secure storage as JSON.
			var user = await GetCurrentUserAsync(false);
			var secret = await _userManager.GetOtpSecretByEmployeeIdAsync(user.EmployeeEntity.Id);
			var secretSerialized = JsonConvert.SerializeObject(secret);

			await _secureStorage.SetAsync(OtpSecretKey, secretSerialized);
		}

		public async Task LogoutAsync()
		{
			await ClearCurrentUserAsync();
			ClosestMarketCheckEnabled = true;
			ClearPreferences();
		}

		public async Task<UserEntity> GetCurrentUserAsync(bool ignoreStorageCache = false)
		{
			// Passing true skips only the Preferences lookup. A user already held in memory is
			// still returned without a server call.
			if (!ignoreStorageCache && _userEntity == null)
			{
				_userEntity = GetCurrentUserFromStorage();
			}

			if (_userEntity == null)
			{
				_userEntity = await _userManager.GetCurrentUserAsync();
				SaveCurrentUserToStorage(_userEntity);
			}

			return _userEntity;
		}

		public async Task<string> GetCurrentUserPhotoAsync()
		{
			// Preferences is read on every call, and the server is asked only when no photo is
			// stored there.
			_userPhotoBase64 = Preferences.Get(CurrentUserPhotoKey, null);

			if (_userPhotoBase64 == null)
			{
				_userPhotoBase64 = await _userManager.GetCurrentUserPhotoAsync();
				Preferences.Set(CurrentUserPhotoKey, _userPhotoBase64);
			}

			return _userPhotoBase64;
		}

		public Task ClearCurrentUserAsync()
		{
			// The key removals, the reset of the in-memory user and the secret removal all happen
			// at once. Only the database cleanup is handed back as the returned task.
			Preferences.Remove(CurrentUserKey);
			Preferences.Remove(CurrentUserPhotoKey);

			Preferences.Remove(CurrentUserPermissionsKey);

			_userEntity = null;

			_secureStorage.Remove(OtpSecretKey);

			return RemoveAllDataFromDbAsync();
		}

		public async Task UpdateMarketAndDeviceIdAsync(long marketId)
		{
			_userEntity = await _userManager.UpdateUserAsync(marketId);
			SaveCurrentUserToStorage(_userEntity);

			// Once the user has picked a market, the closest-market check is turned off until
			// logout.
			ClosestMarketCheckEnabled = false;
		}

		static void SaveCurrentUserToStorage(UserEntity entity)
		{
			var value = JsonConvert.SerializeObject(entity);
			Preferences.Set(CurrentUserKey, value);
		}

		static UserEntity GetCurrentUserFromStorage()
		{
			if (!Preferences.ContainsKey(CurrentUserKey))
			{
				return null;
			}

			var user = Preferences.Get(CurrentUserKey, null);

			return user == null ? null : JsonConvert.DeserializeObject<UserEntity>(user);
		}

		async Task<string> GetRawTokenAsync()
		{
			var tokenModel = await _tokenManager.GetAuthorizationTokenAsync();

			// The token text has its "Bearer " prefix removed, leaving only the raw token.
			return tokenModel.ToString().Replace("Bearer ", string.Empty);
		}


		async Task RemoveAllDataFromDbAsync()
		{
			// The five deletions are passed as one action to RunQueriesInTransactionSafelyAsync,
			// together with a message that lists the table names.
			var tableTasks = new List<Task>
							 {
								 _databaseContext.Connection.RunQueriesInTransactionSafelyAsync(() =>
								 {
									 _databaseContext.Connection.DeleteAllAsync<ProductUnit>();
									 _databaseContext.Connection.DeleteAllAsync<MutableProduct>();
									 _databaseContext.Connection.DeleteAllAsync<MutablePriceTag>();
									 _databaseContext.Connection.DeleteAllAsync<MutablePriceTagFormat>();
									 _databaseContext.Connection.DeleteAllAsync<DefaultPriceTagFormat>();
								 },
								 $"Deleting all data from tables: {nameof(ProductUnit)}, {nameof(MutableProduct)}, {nameof(MutablePriceTag)}, {nameof(MutablePriceTagFormat)}, {nameof(DefaultPriceTagFormat)}")
							 };

			await Task.WhenAll(tableTasks);
		}

		void ClearPreferences()
		{
			// These three values are read before Preferences.Clear and written back after it. The
			// language falls back to "uk" and the base URL falls back to the remote config
			// default.
			var currentLanguage = Preferences.Get("CurrentLanguage", "uk");
			var onboardingPassedVersionKey = Preferences.Get("OnboardingPassedVersionKey", null);
			var baseUrl = Preferences.Get(AppEnvironment.Default.RemoteConfig.BaseUrlKey, AppEnvironment.Default.RemoteConfig.DefaultBaseUrl);

			Preferences.Clear();

			Preferences.Set("CurrentLanguage", currentLanguage);
			Preferences.Set("OnboardingPassedVersionKey", onboardingPassedVersionKey);
			Preferences.Set(AppEnvironment.Default.RemoteConfig.BaseUrlKey, baseUrl);
		}
	}
}
