using System.Collections.Generic;
using Android.OS;

namespace Assistant.Droid.Extensions
{
    public static class BundleExtensions
    {
        /// <summary>
        /// The string extras of a push notification's launch intent (e.g. url, title, body), by key.
        /// </summary>
        public static Dictionary<string, string> GetNotificationData(this Bundle bundle)
        {
            var notificationData = new Dictionary<string, string>();

            foreach (var key in bundle.KeySet())
            {
                var value = bundle.GetString(key);
                if (value != null)
                {
                    notificationData[key] = value;
                }
            }

            return notificationData.Count > 0 ? notificationData : null;
        }
    }
}
