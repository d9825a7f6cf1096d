/*
 * Immutable carrier for an Android permission request's result: its request code, the requested
 * permissions and their grant results, passed as given to the constructor.
 */
using Android.Content.PM;

namespace Assistant.Droid.EventArgs
{
    public class ActivityPermissionsResultEventArgs : System.EventArgs
    {
        public ActivityPermissionsResultEventArgs(int requestCode, string[] permissions, Permission[] grantResults)
        {
            RequestCode = requestCode;
            Permissions = permissions;
            GrantResults = grantResults;
        }

        public int RequestCode { get; }
        public string[] Permissions { get; }
        public Permission[] GrantResults { get; }
    }
}
