/*
 * Tracks whether the device can actually reach the internet, not just whether it has network
 * access. Construction and every platform connectivity change call TryReachInternetIfNeeded. With
 * internet access, it schedules the subclass's TryReachInternetAsync every three seconds; without
 * it, it stops probing and reports the connection lost at once. Each probe completion updates the
 * reachability flag. Only a change raises InternetConnectionChanged, flips the poor-connection
 * flag, and renews or cancels the token that consumers use to abort internet-bound work.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RENRILIO.Application;
using RENRILIO.EventArgs;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using Microsoft.Maui.Networking;

namespace RENRILIO.Platform;

public abstract class ConnectivityService : IConnectivityService, IDisposable
{
	#region Consts

	private static readonly TimeSpan reachInternetInterval = TimeSpan.FromSeconds(3);

	#endregion Consts

	#region Fields

	private readonly IJobScheduler jobScheduler;

	/// <summary>
	/// Owns the current probe schedule; it is replaced each time internet access returns.
	/// </summary>
	private CancellationTokenSource tryReachInternetCts;
	/// <summary>
	/// Cancelled and set to null when the internet is lost, and recreated when a probe succeeds
	/// again.
	/// </summary>
	private CancellationTokenSource internetConnectionCts;
	/// <summary>
	/// Starts true, so when the service is created with internet access, a first successful probe
	/// is no change and raises nothing.
	/// </summary>
	private bool isInternetReachable = true;
	private bool isPoorInternetConnection;

	#endregion Fields

	#region Constructors

	protected ConnectivityService(IJobScheduler jobScheduler)
	{
		this.jobScheduler = jobScheduler;
		internetConnectionCts = new CancellationTokenSource();
		Connectivity.ConnectivityChanged += OnConnectivityChanged;
		// Runs after the subscription and field setup, so a device that is already online starts
		// probing immediately.
		TryReachInternetIfNeeded(CurrentNetworkType);
	}

	#endregion Constructors

	#region Properties

	public event EventHandler<InternetConnectionChangedEventArgs> InternetConnectionChanged;

	public event EventHandler<bool> PoorInternetConnectionChanged;

	/// <summary>
	/// Gives CancellationToken.None while no source exists, that is, after a loss and before the
	/// next successful probe.
	/// </summary>
	public CancellationToken InternetConnectionCancellationToken => internetConnectionCts?.Token ?? CancellationToken.None;

	public IEnumerable<ConnectionProfile> CurrentConnections => Connectivity.ConnectionProfiles;

	public NetworkAccess CurrentNetworkType => Connectivity.NetworkAccess;

	public bool IsPoorInternetConnection
	{
		get => isPoorInternetConnection;
		private set
		{
			// Raises PoorInternetConnectionChanged only on an actual change.
			if (isPoorInternetConnection == value)
				return;

			isPoorInternetConnection = value;
			PoorInternetConnectionChanged?.Invoke(this, IsPoorInternetConnection);
		}
	}

	#endregion Properties

	#region Methods

	protected abstract Task TryReachInternetAsync();

	private void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
	{
		try
		{
			RenrilioLogger.Trace<ConnectivityService>(("NetworkAccess", e.NetworkAccess.ToString()));
			TryReachInternetIfNeeded(e.NetworkAccess);
		} catch (Exception exception)
		{
			exception.Handle();
		}
	}

	private void TryReachInternetIfNeeded(NetworkAccess currentNetworkAccess)
	{
		RenrilioLogger.Trace<ConnectivityService>(("currentNetworkAccess", currentNetworkAccess.ToString()));
		if (currentNetworkAccess == NetworkAccess.Internet)
		{
			// Cancelling the previous source first stops the old schedule before the new one
			// starts.
			tryReachInternetCts?.Cancel();
			tryReachInternetCts = new CancellationTokenSource();
			jobScheduler.ScheduleRepetitiveWithInterval(TryReachInternetAsync, reachInternetInterval,
				OnReachInternetCompleted, tryReachInternetCts.Token);
		} else
		{
			if (tryReachInternetCts is { IsCancellationRequested: false })
			{
				tryReachInternetCts.Cancel();
			}

			// Losing network access does not count as a poor connection. The event is raised after
			// the flag is cleared, so IsInternetConnected already reads false.
			IsPoorInternetConnection = false;
			isInternetReachable = false;

			InternetConnectionChanged?.Invoke(this, new InternetConnectionChangedEventArgs(
				IsInternetConnected,
				CurrentNetworkType,
				CurrentConnections));

			TryCancelInternetConnectionToken();
		}
	}

	private void OnReachInternetCompleted(Exception exception)
	{
		try
		{
			RenrilioLogger.Trace<ConnectivityService>(("exception", exception?.ToString()));
			var internetIsReachable = true;

			// Only InternetIsNotReachableException marks the internet unreachable. No exception
			// means reachable, and other exceptions are handled but still count as reachable.
			switch (exception)
			{
				case null:
					break;

				case InternetIsNotReachableException internetIsNotReachableException:
					internetIsNotReachableException.Handle();
					internetIsReachable = false;
					break;

				case HandledException handledException:
					handledException.Handle();
					break;

				default:
					new HandledException(exception).Handle();
					break;
			}

			// Repeated outcomes do nothing; three failed probes in a row raise the event only for
			// the first.
			if (isInternetReachable == internetIsReachable)
			{
				return;
			}

			isInternetReachable = internetIsReachable;
			IsPoorInternetConnection = !internetIsReachable;

			InternetConnectionChanged?.Invoke(this, new InternetConnectionChangedEventArgs(
				IsInternetConnected,
				CurrentNetworkType,
				CurrentConnections));

			// A fresh source hands consumers an uncancelled token once the internet is reachable
			// again.
			if (internetIsReachable)
			{
				internetConnectionCts = new CancellationTokenSource();
			} else
			{
				TryCancelInternetConnectionToken();
			}
		} catch (Exception e)
		{
			e.Handle();
		}
	}

	private bool CheckInternetConnection() =>
		Connectivity.NetworkAccess == NetworkAccess.Internet && isInternetReachable;
	

	/// <summary>
	/// Cancels at most once per source: after cancelling, the field is null, so later calls return
	/// false until a new source is created.
	/// </summary>
	private bool TryCancelInternetConnectionToken()
	{
		if (internetConnectionCts is { IsCancellationRequested: false })
		{
			internetConnectionCts.Cancel();
			internetConnectionCts = null;
			return true;
		}

		return false;
	}

	public bool IsInternetConnected => CheckInternetConnection();
	public void Dispose()
	{
		Connectivity.ConnectivityChanged -= OnConnectivityChanged;
		tryReachInternetCts?.Dispose();
		internetConnectionCts?.Dispose();
	}

	#endregion Methods
}
