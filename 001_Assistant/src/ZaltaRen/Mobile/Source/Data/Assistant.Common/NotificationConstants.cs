/*
 * Holds the keys for a push-launch marker and a URL value.
 */
namespace Assistant.Common;

public static class NotificationConstants
{
    public const string LaunchFromPush = nameof(LaunchFromPush);

    public const string Url = "url";
}
