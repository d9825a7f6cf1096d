/*
 * Abstract per-environment settings: app secrets for the Android and iOS builds plus the base API
 * address.
 */
namespace RENRILIO.Rest.Environment
{
    public abstract class BaseEnvironment
    {
        public abstract string AppCenterAppSecretDroid { get; }

        public abstract string AppCenterAppSecretIos { get; }

        public abstract string BaseApiUrl { get; }
    }
}
