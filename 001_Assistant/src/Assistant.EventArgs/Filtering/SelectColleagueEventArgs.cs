/*
 * Carries a resource address and an optional employee id, which is null when the caller omits it.
 */
namespace Assistant.EventArgs.Filtering
{
    public class SelectColleagueEventArgs
    {
        public SelectColleagueEventArgs(string resourceUrl, long? employeeId = null)
        {
            ResourceUrl = resourceUrl;
            EmployeeId = employeeId;
        }

        public string ResourceUrl { get; }

        public long? EmployeeId { get; }
    }
}
