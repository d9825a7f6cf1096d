/*
 * Checks internet reachability by running the system ping command synchronously and throwing when
 * it fails.
 */
namespace RENRILIO.Platforms.Droid.Platform
{
	public class DroidConnectivityService : ConnectivityService
	{
		private const string UrlString = "www.google.com";
		private static readonly TimeSpan timeout = TimeSpan.FromSeconds(3);

		public DroidConnectivityService(IJobScheduler jobScheduler) : base(jobScheduler)
		{
		}

		protected override Task TryReachInternetAsync()
        {
            RenrilioLogger.Trace<DroidConnectivityService>();

            var runtime = Java.Lang.Runtime.GetRuntime();
            // The timeout seconds become the ping count: 3 seconds gives "ping -c 3", which means
            // three echo requests, not a time limit.
            var process = runtime.Exec($"ping -c {(int)timeout.TotalSeconds} {UrlString}");
            var result = process.WaitFor();

            // A non-zero exit code throws directly from this method rather than returning a
            // faulted task.
            return result == 0 ? Task.CompletedTask : throw new InternetIsNotReachableException($"{UrlString} cannot be reached!");
        }
	}
}
