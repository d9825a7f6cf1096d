/*
 * Supplies a device id and keeps it for the life of the instance. It first reads Build.SERIAL
 * through JNI. When that is blank, "unknown" or "0", it falls back to the secure Android id. When
 * both give nothing, it makes a random GUID. The value is held only in fields, so a new instance
 * may make a different GUID.
 */
using System;
using Android.OS;
using Android.Provider;
using RENRILIO.Reporting;
using Android.App;
using Assistant.Services;
using RENRILIO.Extensions;

namespace Assistant.Droid.Platform
{
    public class DroidDeviceIdService : IDeviceIdService
    {
        private const string UndefinedDeviceId = "0";

        private string _cachedDeviceId;

        /// <summary>
        /// Computed on first access; after that the same string is returned, including a generated
        /// GUID.
        /// </summary>
        public string DeviceId => _cachedDeviceId ?? (_cachedDeviceId = GetDeviceId());

        private string GetDeviceId()
        {
            var deviceId = PlatformGetDeviceId();

            if (string.IsNullOrEmpty(deviceId))
            {
                deviceId = Guid.NewGuid().ToString();
            }

            return deviceId;
        }

        private string _cachedAndroidDeviceId;

        private string PlatformGetDeviceId()
        {
            // Whitespace is not treated as a cached value, so a blank result is looked up again on
            // the next call.
            if (!string.IsNullOrWhiteSpace(_cachedAndroidDeviceId))
            {
                return _cachedAndroidDeviceId;
            }

            _cachedAndroidDeviceId = GetSerialField();

            if (string.IsNullOrWhiteSpace(_cachedAndroidDeviceId) || 
                _cachedAndroidDeviceId == "unknown" ||
                _cachedAndroidDeviceId == UndefinedDeviceId)
            {
                try
                {
                    // Failures here are handled and logged, and the field keeps the serial value
                    // it already had.
                    _cachedAndroidDeviceId = Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
                }
                catch (Exception ex)
                {

                    ex.Handle();
                    RenrilioLogger.Error<DroidDeviceIdService>("Unable to get id: " + ex, ex);
                }
            }

            return _cachedAndroidDeviceId;
        }


        private const string SerialId = "SERIAL.Ljava/lang/String;";
        /// <summary>
        /// Reads the static field of the Java android.os.Build class directly through JNI, using
        /// the field name with its type signature.
        /// </summary>
        readonly Java.Interop.JniPeerMembers _buildMembers =
            new Android.Runtime.XAPeerMembers ("android/os/Build", typeof (Android.OS.Build));
        private string GetSerialField()
        {
            try
            {
                var __ret = _buildMembers.StaticFields.GetObjectValue (SerialId);
                return Android.Runtime.JNIEnv.GetString (__ret.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            catch
            {
                // Any failure of the JNI read counts as no serial, which sends PlatformGetDeviceId
                // to the Android id fallback.
                return string.Empty;
            }
        }
    }
}
