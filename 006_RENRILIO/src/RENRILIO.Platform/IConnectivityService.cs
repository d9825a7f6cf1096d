/*
 * A contract for the current internet and poor-connection states, events raised when either
 * changes, and a connection cancellation token.
 */
using System;
using System.Threading;
using RENRILIO.EventArgs;

namespace RENRILIO.Platform;

public interface IConnectivityService
{
	event EventHandler<InternetConnectionChangedEventArgs> InternetConnectionChanged;

	event EventHandler<bool> PoorInternetConnectionChanged;

	CancellationToken InternetConnectionCancellationToken { get; }

	bool IsPoorInternetConnection { get; }

	bool IsInternetConnected { get; }
}
