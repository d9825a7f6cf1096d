/*
 * Immutable notification with title, body, image URL and action URL strings, all stored as passed
 * with no URL checks.
 */
namespace Assistant.Data.Entities.Notifications
{
    public class NotificationEntity
    {
        public NotificationEntity(string title, string body, string imageUrl, string actionUrl)
        {
            Title = title;
            Body = body;
            ImageUrl = imageUrl;
            ActionUrl = actionUrl;
        }

        public string Title { get; }
        public string Body { get; }
        public string ImageUrl { get; }
        public string ActionUrl { get; }
    }
}
