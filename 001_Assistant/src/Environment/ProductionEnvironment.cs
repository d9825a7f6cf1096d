/*
 * Production settings with an internal constructor. BaseApiUrl returns the same string as
 * ProdRemoteConfig.BaseUrlKey, and RemoteConfig builds a new ProdRemoteConfig on every read.
 */
namespace Assistant.Environment
{
    public class ProductionEnvironment : AssistantBaseEnvironment
    {
        internal ProductionEnvironment()
        {
        }

        public override string AppCenterAppSecretDroid => @"<APP_CENTER_SECRET_DROID_PROD>";

        public override string AppCenterAppSecretIos => @"<APP_CENTER_SECRET_IOS_PROD>";
       
        public override string BaseApiUrl => "PROD_baseUrl";

        public override RemoteConfig RemoteConfig => new ProdRemoteConfig();
    }
}
