/*
 * Holds an authorization header value split into its type and token parts; ToString joins them
 * back together.
 */
using System;
using RENRILIO.Authorization.Exceptions;
using RENRILIO.Extensions;

namespace RENRILIO.Authorization
{
    public class AuthorizationToken
    {
        private readonly string token;
        private readonly string tokenType;

        public AuthorizationToken(string token, string tokenType)
        {
            this.token = token;
            this.tokenType = tokenType;
        }

        public bool IsEmpty
        {
            // Empty when either part is reported empty by the IsEmpty extension.
            get { return token.IsEmpty() || tokenType.IsEmpty(); }
        }

        public string Token => token;

        public static AuthorizationToken Create(string rawToken)
        {
            // Null, empty or whitespace input is rejected with an AuthorizationException.
            if (string.IsNullOrWhiteSpace(rawToken))
                throw new AuthorizationException(message: "Token is empty");

            // Splits on single spaces: "Bearer abc" gives type Bearer and token abc, and any parts
            // after the second are dropped.
            var tokenData = rawToken.Split(' ');
            var tokenType = tokenData[0];
            var token = tokenData[1];

            return new AuthorizationToken(token: token, tokenType: tokenType);
        }

        public override string ToString() 
            => tokenType + " " + token;
    }
}
