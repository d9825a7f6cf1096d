/*
 * Query parameter name for document ids in REST requests.
 */
namespace Assistant.Services
{
    public static class RestResourceQueriesConstants
    {
        public const string DocumentIds = "DocIds";
    }
}
