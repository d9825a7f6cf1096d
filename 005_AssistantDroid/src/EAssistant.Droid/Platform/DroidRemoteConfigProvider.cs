/*
 * Wraps Firebase Remote Config. The constructor sets the minimum fetch interval to zero, so each
 * fetch can reach the server. A fetch registers this object as the Java completion listener, and
 * OnComplete settles the pending TaskCompletionSource, which FetchAndActivateAsync awaits. Read
 * and fetch failures are mapped by HandleException: no-connection failures are thrown as
 * NoInternetException, and other failures are handled and replaced by false or an empty string.
 */
using System.Threading.Tasks;
using Assistant.Providers.RemoteConfig;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using Firebase.RemoteConfig;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Extensions;
using Android.Gms.Tasks;
using Assistant.Extensions;
using Exception = System.Exception;

namespace Assistant.Droid.Platform
{
    public class DroidRemoteConfigProvider : Java.Lang.Object, IRemoteConfigProvider,  IOnCompleteListener
    {
        /// <summary>
        /// Settled by OnComplete and replaced after every fetch, so each fetch waits on a fresh
        /// source.
        /// </summary>
        private TaskCompletionSource<bool> _remoteConfigTcs;

        public DroidRemoteConfigProvider()
        {
            _remoteConfigTcs = new TaskCompletionSource<bool>();
            
            var configSettings = new FirebaseRemoteConfigSettings.Builder()
                .SetMinimumFetchIntervalInSeconds(0).Build();
   
            // Not awaited, so the settings update may still be in progress when the first fetch
            // starts.
            FirebaseRemoteConfig.Instance.SetConfigSettingsAsync(configSettings);
        }

        public async Task<bool> FetchAndActivateAsync()
        {
            try
            {
                FirebaseRemoteConfig.Instance.FetchAndActivate().AddOnCompleteListener(this);
                // A failed Firebase task arrives here as the exception set in OnComplete.
                return await _remoteConfigTcs.Task;
            }
            catch (Exception e)
            {
                HandleException(e);
                return false;
            }
            finally
            {
                // Runs on success and on failure, so the next call never sees a source that is
                // already settled.
                _remoteConfigTcs = new TaskCompletionSource<bool>();
            }
        }

        public async System.Threading.Tasks.Task SetDefaultsAsync(System.Collections.Generic.Dictionary<string, object> defaultDictionary)
        {
            // Every value goes through ConvertToJavaObject, so a value that is not a bool or a
            // string fails the whole call with ArgumentException.
            await FirebaseRemoteConfig.Instance.SetDefaultsAsync(new Dictionary<string, Java.Lang.Object>(defaultDictionary.Select(x => new KeyValuePair<string, Java.Lang.Object>(x.Key, ConvertToJavaObject(x.Value)))));
        }

        public bool GetBoolean(string key)
        {
            try
            {
             return   FirebaseRemoteConfig.Instance.GetBoolean(key);
            }
            catch (Exception e)
            {
                // A no-connection failure leaves this method as NoInternetException; only other
                // failures give false.
                HandleException(e);
                return false;
            }
        }

        public string GetString(string key)
        {
            try
            {
                return FirebaseRemoteConfig.Instance.GetString(key);
            }
            catch (Exception e)
            {
                HandleException(e);
                return string.Empty;
            }
        }

        public void OnComplete(Android.Gms.Tasks.Task task)
        {
            if (task.IsSuccessful)
            {
                _remoteConfigTcs.TrySetResult(true);
            }
            else
            {
                // A failed task turns the awaited Task into a faulted one, and
                // FetchAndActivateAsync catches it.
                _remoteConfigTcs.TrySetException(task.Exception);
            }
        }

        private void HandleException(Exception exception)

        {
            // Rethrowing lets callers react to being offline, while other errors are reported and
            // swallowed.
            if (exception.CheckIsNoInternetConnectionException())

                throw new NoInternetException(exception, exception.GetType());
            else
                exception.Handle();
        }

        private static Java.Lang.Object ConvertToJavaObject(object value)

        {
            switch (value)
            {
                case bool x:
                    // Relies on Java.Lang.Object's implicit conversions from bool and string.
                    return x;
                case string x:
                    return x;
                default:
                    throw new ArgumentException($"Unable to convert value of '{value.GetType().Name}' type to the appropriate Java type.");
            }
        }
    }
}
