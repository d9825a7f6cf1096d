/*
 * Reads the claims of a JWT access token without verifying its signature. The second dot-separated
 * segment is Base64url-decoded and its JSON is deserialized into the requested type.
 */
using System;
using System.Linq;
using System.Text;
using RENRILIO.Authorization.Dto;
using RENRILIO.Extensions;
using Newtonsoft.Json;

namespace Assistant.Extensions
{
    public static class AuthorizationResponseExtensions
    {
        /// <summary>
        /// Returns false, with payloadData left null, for a missing or blank token and for any
        /// failure while decoding or deserializing. A token with no dot makes First throw into the
        /// same catch. Failures are wrapped in InvalidOperationException and passed to Handle
        /// rather than thrown.
        /// </summary>
        public static bool TryExtractJWTPayloadData<TPayloadData>(this AuthorizationResponseDto authorizationResponseDto,
            out TPayloadData payloadData)
            where TPayloadData : class, new()
        {
            payloadData = default;

            if (authorizationResponseDto?.AccessToken == null)
                return false;

            var token = authorizationResponseDto.AccessToken;
            if (string.IsNullOrWhiteSpace(token))
                return false;
            
            try
            {
                var payloadString = GetPayloadString(token);
                payloadData = JsonConvert.DeserializeObject<TPayloadData>(payloadString);
                return true;
            }
            catch (Exception exception)
            {
                new InvalidOperationException("Cannot extract payload from token. Please see inner exception for getting more details", exception).Handle();
                return false;
            }
        }

        private static string GetPayloadString(string token)
        {
            /* Для декодирования части JWT, выбираем вторую, она "Payload", декодируем и смотрим.
               Перед декодированием Base64 добавляем недостающий padding. */

            var payload = token.Split('.')
                .Skip(1)
                .First()
                .Replace('-', '+')
                .Replace('_', '/');

            // Base64 needs a length divisible by 4: a 22-character segment leaves 2, so "==" is
            // appended. A remainder of 1 gets "===", which FromBase64String rejects with
            // FormatException.
            var unshifted = payload.Length % 4;

            if (unshifted > 0)
            {
                var pad = new string('=', 4 - unshifted);
                payload += pad;
            }

            var base64 = Convert.FromBase64String(payload);
            return Encoding.UTF8.GetString(base64, 0, base64.Length);
        }
    }
}
