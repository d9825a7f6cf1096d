/*
 * Device registration payload holding a token, employee, phone and OS and app versions.
 */
namespace Assistant.Data.Dtos.Notifications;

public class RegisterNotificationsDto
{
    public string Token { get; set; }
    public long EmployeeId { get; set; }
    public string PhoneNumber { get; set; }
    public string OsType { get; set; }
    public string OsVersion { get; set; }
    public string AppVersion { get; set; }

    /// <summary>
    /// Renders every field as comma-separated "Name: value" pairs, including the token and phone
    /// number.
    /// </summary>
    public override string ToString()
    {
        return $"Token: {Token}, EmployeeId: {EmployeeId}, PhoneNumber: {PhoneNumber}, OsType: {OsType}, OsVersion: {OsVersion}, AppVersion: {AppVersion}";
    }
}
