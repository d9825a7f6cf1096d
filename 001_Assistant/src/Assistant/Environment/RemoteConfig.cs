/*
 * Defines a set of string-valued settings per environment. The QA and production subclasses return
 * fixed strings: the key-like ones are prefixed QA_ or PROD_, and DefaultBaseUrl gives a literal
 * base address.
 */
namespace Assistant.Environment
{
    public abstract class RemoteConfig
    {
        public abstract string IosMinVersion { get; }

        public abstract string AndroidMinVersion { get; }

        public abstract string BaseUrlKey { get; }

        public abstract string DefaultBaseUrl { get; }

        /// <summary>
        /// This returns a string, not a flag. The subclasses return a key-like string rather than a
        /// true or false value.
        /// </summary>
        public abstract string ShouldDisplayOnboarding { get; }
    }

    public class QaRemoteConfig : RemoteConfig
    {
        public override string IosMinVersion => "QA_IosMinVersion";

        public override string AndroidMinVersion => "QA_DroidMinVersion";

        public override string BaseUrlKey => "QA_baseUrl";

        public override string DefaultBaseUrl => "https://assistant-api-qa.shop.example";

        public override string ShouldDisplayOnboarding => "QA_ShouldDisplayOnboarding";
    }

    public class ProdRemoteConfig : RemoteConfig
    {
        public override string IosMinVersion => "PROD_IosMinVersion";

        public override string AndroidMinVersion => "PROD_DroidMinVersion";

        public override string BaseUrlKey => "PROD_baseUrl";

        public override string DefaultBaseUrl => "https://assistant-api-n2.shop.example";

        public override string ShouldDisplayOnboarding => "PROD_ShouldDisplayOnboarding";
    }
}
