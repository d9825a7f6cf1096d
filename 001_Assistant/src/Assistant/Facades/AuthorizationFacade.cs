/*
 * Coordinates sign-in and sign-out across the login, token, refresh-token, roles, user-context,
 * sync and notification services. LoginAsync exchanges credentials for tokens, stores them, and
 * then authorizes the REST client. ProceedAfterLoginAndCheckAccessAsync runs after a login or a
 * silent login. It loads the current user into _currentUser, which the private access check then
 * reads. The access check merges the permission flags of every role into one value and stores it
 * on the user context. LogoutAsync clears locally held documents, cart and scan history before it
 * tears down the notification, user, token and login state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Entities.User;
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.Managers.Authorization;
using Assistant.Managers.Notifications;
using RENRILIO.Authorization.Dto;
using RENRILIO.Authorization.Managers;
using RENRILIO.Data.Dtos;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Microsoft.AppCenter;

namespace Assistant.Facades
{
    public class AuthorizationFacade : IAuthorizationFacade
    {
        private readonly IUserContext _userContext;
        private readonly IRolesManager _rolesManager;
        private readonly IAssistantLoginManager _loginManager;
        private readonly ITradeDocumentsSyncFacade _tradeDocumentsSyncFacade;
        private readonly IPriceLabelDocumentsSyncFacade _priceLabelDocumentsSyncFacade;
        private readonly ICartSyncFacade _cartSyncFacade;
        private readonly IScanHistoryFacade _scanHistoryFacade;
        private readonly INotificationsManager _notificationsManager;
        private readonly IRestClient _restClient;
        private readonly IRefreshTokenManager _refreshTokenManager;
        private readonly ITokenManager _tokenManager;

        /// <summary>
        /// Null until ProceedAfterLoginAndCheckAccessAsync assigns it; CheckAccessAsync reads
        /// MarketId from it and is only called after that assignment.
        /// </summary>
        private UserEntity _currentUser;

        public AuthorizationFacade(IUserContext userContext,
            IRolesManager rolesManager,
            IAssistantLoginManager loginManager,
            ITradeDocumentsSyncFacade tradeDocumentsSyncFacade,
            IPriceLabelDocumentsSyncFacade priceLabelDocumentsSyncFacade,
            ICartSyncFacade cartSyncFacade,
            IScanHistoryFacade scanHistoryFacade,
            INotificationsManager notificationsManager,
            IRestClient restClient,
            IRefreshTokenManager refreshTokenManager,
            ITokenManager tokenManager)
        {
            _userContext = userContext;
            _rolesManager = rolesManager;
            _loginManager = loginManager;
            _tradeDocumentsSyncFacade = tradeDocumentsSyncFacade;
            _priceLabelDocumentsSyncFacade = priceLabelDocumentsSyncFacade;
            _cartSyncFacade = cartSyncFacade;
            _scanHistoryFacade = scanHistoryFacade;
            _notificationsManager = notificationsManager;
            _restClient = restClient;
            _refreshTokenManager = refreshTokenManager;
            _tokenManager = tokenManager;
        }

        public bool IsLoggedIn => _loginManager.IsLoggedIn;

        public Task EnsureRestClientInitializedAsync()
        {
            RenrilioLogger.Trace<AuthorizationFacade>(nameof(EnsureRestClientInitializedAsync));
            return _restClient.EnsureInitializedAsync(GetType());
        }

        public async Task LoginAsync<TErrorDto>(string login, string password) where TErrorDto : IErrorDto
        {
            RenrilioLogger.Trace<AuthorizationFacade>(nameof(LoginAsync));
            var loginResult = await _loginManager.LoginAsync<TErrorDto>(login, password);
            await _tokenManager.SaveAuthorizationTokenAsync(loginResult.AccessToken, loginResult.TokenType);
            await _refreshTokenManager.SaveAsync(loginResult);
            // The client is authorized with the token exactly as the token manager returns it
            // after saving, not with the raw fields of the login result, so saving must finish
            // first.
            var token = await _tokenManager.GetAuthorizationTokenAsync();
            _restClient.Authorize(token);
        }

        public async Task<bool> LoginSilentlyAsync()
        {
            RenrilioLogger.Trace<AuthorizationFacade>(nameof(LoginSilentlyAsync));
            // The refresh runs before the silent login and its outcome is not checked here; the
            // returned bool comes only from the login manager.
            await _refreshTokenManager.RefreshAsync();
            return await _loginManager.LoginSilentlyAsync();
        }

        public async Task<bool> ProceedAfterLoginAndCheckAccessAsync()
        {
            RenrilioLogger.Trace<AuthorizationFacade>(nameof(ProceedAfterLoginAndCheckAccessAsync));
            _currentUser = await _userContext.GetCurrentUserAsync(true);
            // Tags AppCenter telemetry with the current user's id as a string.
            AppCenter.SetUserId(_userContext.UserId.ToString());
            var isGranted = await CheckAccessAsync();
            // The OTP secret is synced only when access is granted, but push permission is
            // requested in both cases.
            if (isGranted)
            {
                await _userContext.SyncOtpSecretAsync();
            }

            await RequestPushNotificationsPermissionAsync();
            return isGranted;
        }

        public async Task LogoutAsync()
        {
            RenrilioLogger.Trace<AuthorizationFacade>(nameof(LogoutAsync));
            // The shared collections are emptied first so that documents, carts and scan history
            // from this session are not shown after the next login.
            _tradeDocumentsSyncFacade.Entities.Clear();
            _priceLabelDocumentsSyncFacade.Entities.Clear();
            _cartSyncFacade.Clear();
            _scanHistoryFacade.Clear();
            await _notificationsManager.UnsubscribeFromPushNotificationsAsync();
            await _userContext.LogoutAsync();
            _refreshTokenManager.RemoveToken();
            await _loginManager.LogoutAsync();
        }

        private async Task<bool> CheckAccessAsync()
        {
            RenrilioLogger.Trace<AuthorizationFacade>(nameof(CheckAccessAsync));
            // A user without a market id is denied, and no permissions are set on the user
            // context.
            if (!_currentUser.MarketId.HasValue)
            {
                return false;
            }

            var marketId = _currentUser.MarketId.Value;
            var roles = await _rolesManager.GetRolesByMarketIdAsync(marketId);
            var permissions = (UserAccessPermission[])Enum.GetValues(typeof(UserAccessPermission));
            var sumOfPermissions = default(UserAccessPermission);
            // For each role that has a value, every defined flag contained in that value is OR-ed
            // into the running sum, which gives the union of all roles. For example, roles with
            // DocumentRead and with DocumentRead|DocumentWrite yield DocumentRead|DocumentWrite.
            // Bits that no defined enum value covers are dropped.
            foreach (var mapping in roles.RolesPermissionsMapping)
            {
                if (mapping.Value.HasValue)
                {
                    sumOfPermissions = permissions
                        .Where(permission => mapping.Value.Value.HasFlag(permission))
                        .Aggregate(sumOfPermissions, (current, permission) => current | permission);
                }
            }

            var permissionsEntity = new UserAccessPermissionEntity(sumOfPermissions, roles.IsAtWork,
                roles.AccessDataWarnings);
            _userContext.SetCurrentUserPermissions(permissionsEntity);
            // Access is granted whenever a market id exists, even if no role contributes a flag
            // and the sum stays at its default.
            return true;
        }

        private async Task RequestPushNotificationsPermissionAsync()
        {
            await _notificationsManager.RequestPushNotificationsPermissionAsync();
        }
    }
}
