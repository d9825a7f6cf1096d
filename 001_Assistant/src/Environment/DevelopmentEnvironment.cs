/*
 * Development settings use a literal API address and the QA remote configuration. The internal
 * constructor limits creation to this assembly.
 */
namespace Assistant.Environment
{
    public class DevelopmentEnvironment : AssistantBaseEnvironment
    {
        internal DevelopmentEnvironment()
        {
        }

        public override string AppCenterAppSecretDroid => @"<APP_CENTER_SECRET_DROID_QA>";

        public override string AppCenterAppSecretIos => @"<APP_CENTER_SECRET_IOS_QA>";
       
        public override string BaseApiUrl => "https://assistant-api-qa.retailer.example";

        /// <summary>
        /// A new instance is created on every read.
        /// </summary>
        public override RemoteConfig RemoteConfig => new QaRemoteConfig();
    }
}
