namespace RENRILIO.UI.Platforms.Droid.Views.Activities.Flags
{
    /// <summary>
    /// Keys (by name) of the app start hint and of the launch intent extras.
    /// </summary>
    public enum AssistantLaunchFlags
    {
        LaunchFromPush,
        LaunchFromDeepLink,
        NormalizedUrlToNavigate
    }
}
