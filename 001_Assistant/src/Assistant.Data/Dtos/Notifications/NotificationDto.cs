/*
 * Holds a notification's title, body, image URL and target URL as plain strings.
 */
namespace Assistant.Data.Dtos.Notifications;

public class NotificationDto
{
    public string Title { get; set; }
    public string Body { get; set; }
    public string ImageUrl { get; set; }
    public string Url { get; set; }
}
