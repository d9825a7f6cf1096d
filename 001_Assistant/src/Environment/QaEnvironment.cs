/*
 * QA settings; unlike the other environments it has a public constructor. BaseApiUrl returns the
 * same string as QaRemoteConfig.BaseUrlKey.
 */
namespace Assistant.Environment
{
    public class QaEnvironment : AssistantBaseEnvironment
    {
        public override string AppCenterAppSecretDroid => @"<APP_CENTER_SECRET_DROID_QA>";

        public override string AppCenterAppSecretIos => @"<APP_CENTER_SECRET_IOS_QA>";

        public override string BaseApiUrl => "QA_baseUrl";

        public override RemoteConfig RemoteConfig => new QaRemoteConfig();
    }
}
