/*
 * Reports handled exceptions to App Center Crashes with string properties and the logger's error
 * attachments. Handle requires an exception and logs a trace. It reports only when the log level
 * counts as important, after subclasses have added properties through ExtendLoggingProperties.
 */
using RENRILIO.Exceptions;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Logging;
using RENRILIO.Extensions;
using RENRILIO.Reporting;

namespace RENRILIO.ExceptionHandlers;

public class AppCenterExceptionHandler : ExceptionHandler, IAnalyticsExceptionHandler
{
    /// <summary>
    /// Creates a handler with no exception yet; SetException must be called before Handle, which
    /// otherwise throws ShouldNotBeNullException.
    /// </summary>
    public AppCenterExceptionHandler() : base(null!)
    {
        LoggingProperties = new Dictionary<string, string>();
    }

    public AppCenterExceptionHandler(HandledException exception, IDictionary<string, string>? properties = null)
        : base(exception)
    {
        // A missing property dictionary becomes an empty one, so subclasses can add entries
        // without null checks.
        properties ??= new Dictionary<string, string>();
        LoggingProperties = properties;
    }

    public IDictionary<string, string> LoggingProperties { get; set; }

    public void SetException(HandledException exception)
    {
        Exception = exception;
    }

    public override void Handle(LogLevel logLevel)
    {
        if (Exception is null)
        {
            throw new ShouldNotBeNullException(nameof(Exception));
        }

        RenrilioLogger.Trace<AppCenterExceptionHandler>(new[] { ("logLevel", logLevel.ToString()) }, Exception);

        if (!logLevel.IsImportant())
        {
            return;
        }

        ExtendLoggingProperties();
        ReportToAppCenter(Exception, LoggingProperties);
    }

    protected virtual void ExtendLoggingProperties()
    {
    }

    private static void ReportToAppCenter(HandledException exception,
        IDictionary<string, string>? properties = null)
    {
        RenrilioLogger.Trace<AppCenterExceptionHandler>(
            new[]
            {
                ("exception", exception.ToString()),
                ("properties", properties.ToDebugString())
            },
            exception);

        // Attachments are taken from the logger for this exception and sent along with the error
        // report.
        var errorAttachments = RenrilioLogger.GetErrorAttachments(exception);
        Crashes.TrackError(exception, properties, errorAttachments);
    }
}
