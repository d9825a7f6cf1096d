/*
 * Adds an environment-specific RemoteConfig to the base environment settings.
 */
using RENRILIO.Rest.Environment;

namespace Assistant.Environment
{
    public abstract class AssistantBaseEnvironment : BaseEnvironment
    {
        public abstract RemoteConfig RemoteConfig { get; }
    }
}
