/*
 * Extends the shared no-connection check with Android's Java network exceptions.
 */
using System;
using Java.IO;
using Java.Net;
using Assistant.ExceptionAnalyzers;

namespace Assistant.Droid.Platform
{
    public class DroidExceptionAnalyzer : ExceptionAnalyzerBase
    {
        private const string CanceledMessage = "Canceled";

        public override bool IsNoInternetConnectionException(Exception exception)
        {
            // The shared checks of the base class run first; the Java types are tested only when
            // those checks fail.
            if (base.IsNoInternetConnectionException(exception))
                return true;

            if (exception is UnknownHostException ||
                exception is SocketException ||
                exception is SocketTimeoutException)
                return true;


            var ioException = exception as Java.IO.IOException;

            // A Java IOException counts only when its message is exactly "Canceled"; any other
            // IOException is not a connection failure.
            return (ioException != null) && ioException.Message == CanceledMessage;
        }
    }
}
