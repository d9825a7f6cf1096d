/*
 * Preference keys for session tracking and the default attempt count for scheduled retries.
 */
namespace RENRILIO.Common;

public static class Constants
{
    public const string LastSessionIdKey = "LastSessionId";
    public const string LastCrashedSessionsIdsKey = "LastCrashedSessionsIds";
    
    public const int SchedulerDefaultRepeatCount = 3;
}
