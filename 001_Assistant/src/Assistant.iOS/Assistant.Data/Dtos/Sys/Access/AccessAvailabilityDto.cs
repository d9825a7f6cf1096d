/*
 * Reports an access check's status and reason enums together with a free-text message.
 */
using Assistant.Data.Enums;
using Assistant.Data.Enums.CheckAccess;

namespace Assistant.Data.Dtos.Sys.Access;

public class AccessAvailabilityDto
{
    public CheckAccessStatus Status { get; set; }
    public Reason Reason { get; set; }
    public string Message { get; set; }
}
