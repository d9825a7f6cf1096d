/*
 * Immutable carrier for an activity result: the caller's request code, the result code and the
 * returned Intent, which may be null.
 */
using Android.App;
using Android.Content;

namespace RENRILIO.UI.Platforms.Droid.EventArgs
{
    public class ActivityResultEventArgs : System.EventArgs
    {
        public ActivityResultEventArgs(int requestCode, Result resultCode, Intent data)
        {
            RequestCode = requestCode;
            ResultCode = resultCode;
            Data = data;
        }

        public int RequestCode { get; }
        public Result ResultCode { get; }
        public Intent Data { get; }
    }
}
