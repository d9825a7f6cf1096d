/*
 * Keeps the whole authorization response as JSON in secure storage and renews it when the access
 * token has passed half its lifetime. RefreshAsync reads the stored session through GetAsync and
 * decodes the expiry from the JWT payload. It then calls the tokens service with the stored
 * refresh token and writes the new session back to both the token manager and secure storage.
 */
using System;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Auth;
using Assistant.Extensions;
using Assistant.Services.Authorization;
using RENRILIO.Authorization;
using RENRILIO.Authorization.Dto;
using RENRILIO.Authorization.Exceptions;
using RENRILIO.Authorization.Managers;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;

namespace Assistant.Managers.Authorization
{
    public class RefreshTokenManager : IRefreshTokenManager
    {
        /// <summary>
        /// Secure-storage key shared by SaveAsync, GetAsync and RemoveToken.
        /// </summary>
        private const string RefreshTokenKey = "refresh_token";

        private readonly ITokensService _tokensService;
        private readonly ISecureStorage _secureStorage;
        private readonly ITokenManager _tokenManager;
        private readonly IConnectivityService _connectivityService;
        private readonly IRestClient _restClient;

        public RefreshTokenManager(
            ITokensService tokensService,
            ISecureStorage secureStorage,
            ITokenManager tokenManager,
            IConnectivityService connectivityService,
            IRestClient restClient)
        {
            _tokensService = tokensService;
            _secureStorage = secureStorage;
            _tokenManager = tokenManager;
            _connectivityService = connectivityService;
            _restClient = restClient;
        }

        public async Task SaveAsync(AuthorizationResponseDto dto)
        {
            RenrilioLogger.Trace<IRefreshTokenManager>();

            // The entire response is stored, not only the refresh token, so RefreshAsync can later
            // read AccessToken, TokenType and ExpiresIn from it.
            string stringifiedDto = JsonConvert.SerializeObject(dto);

            await _secureStorage.SetAsync(RefreshTokenKey, stringifiedDto);
        }

        public async Task<AuthorizationResponseDto?> GetAsync()
        {
            RenrilioLogger.Trace<IRefreshTokenManager>();

            try
            {
                string stringifiedToken = await _secureStorage.GetAsync(RefreshTokenKey);

                if (stringifiedToken.IsEmpty())
                    return null;

                return JsonConvert.DeserializeObject<AuthorizationResponseDto>(stringifiedToken);
            }
            catch (Exception e)
            {
                // A storage failure or malformed JSON is handled here and returned as null, the
                // same result as having no saved session.
                e.Handle("Can't get refresh token");

                return null;
            }
        }

        public async Task RefreshAsync()
        {
            RenrilioLogger.Trace<IRefreshTokenManager>();

            var storedSession = await GetAsync();

            // Without a stored session or access token there is nothing to refresh, and the method
            // returns without error.
            if (storedSession?.AccessToken == null)
                return;

            // An access token whose payload cannot be extracted is left as is, with no refresh
            // attempted.
            if (!storedSession.TryExtractJWTPayloadData<JwtTokenPayloadDto>(out var sessionPayload))
                return;

            // Example: with ExpiresIn 3600 and an Exp of T, the halfway point is T minus 1800
            // seconds. Before that point the method returns; after it a refresh is made, even if
            // the token has already expired.
            var expirationDateTime = DateTimeOffset.FromUnixTimeSeconds(sessionPayload.Exp);
            var tokenLifeHalfTime = expirationDateTime.Add(-TimeSpan.FromSeconds(storedSession.ExpiresIn / 2));

            if (DateTimeOffset.UtcNow <= tokenLifeHalfTime)
                return;

            try
            {
                // The REST client is authorized with the stored access token before the refresh
                // call.
                _restClient.Authorize(new(storedSession.AccessToken, storedSession.TokenType));

                var refreshedSession = await _tokensService
                    .RefreshAsync(storedSession.RefreshToken, _connectivityService.InternetConnectionCancellationToken);

                // Saved in this order: the new access token to the token manager, then the full
                // response to secure storage. If the refresh call throws, nothing is overwritten.
                await _tokenManager.SaveAuthorizationTokenAsync(refreshedSession.AccessToken,
                    refreshedSession.TokenType);
                await SaveAsync(refreshedSession);
            }
            catch (ApiException apiException)
            {
                // A 500 status is rethrown unchanged, and every other ApiException becomes an
                // AuthorizationException. Exceptions of other types propagate as they are.
                if (apiException.StatusCode == 500)
                    throw;
                else
                    throw new AuthorizationException(apiException);
            }
        }

        public void RemoveToken()
        {
            RenrilioLogger.Trace<IRefreshTokenManager>();

            _secureStorage.Remove(RefreshTokenKey);
        }
    }
}
