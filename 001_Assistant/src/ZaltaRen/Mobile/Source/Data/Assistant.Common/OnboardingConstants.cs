/*
 * Holds the story counts, image name prefixes and the key that records onboarding completion.
 */
namespace Assistant.Common;

public static class OnboardingConstants
{
    public const int OnboardingAppStoryCount = 9;

    public const string AppStoryImageName = "app_story_";

    /// <summary>
    /// A count of zero means there are no year summary stories.
    /// </summary>
    public const int YearSummaryStoryCount = 0;

    public const string YearSummaryImageName = "year_summary_";
    
    public const string OnboardingPassedVersionKey = "OnboardingPassedVersionKey";
}
