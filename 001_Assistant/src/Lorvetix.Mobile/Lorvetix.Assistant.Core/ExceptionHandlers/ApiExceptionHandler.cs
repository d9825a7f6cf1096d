/*
 * Shows an error dialog only for ApiExceptions whose status code is a server error. A 503 gets its
 * own title and text, any other 500–599 gets a generic server error with a retry prompt, and every
 * other case is only traced.
 */
using RENRILIO.ExceptionHandlers;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using Microsoft.Extensions.Logging;

namespace Assistant.ExceptionHandlers;

public class ApiExceptionHandler : ShowDialogExceptionHandler
{
    private const int ServerErrorStatusMinValue = 500;
    private const int ServerErrorStatusMaxValue = 599;
    private const int ServerErrorServiceUnavailableValue = 503;

    public ApiExceptionHandler(HandledException exception) : base(exception)
    {
    }

    public override void Handle(LogLevel logLevel)
    {
        RenrilioLogger.Trace<ApiExceptionHandler>(
            new[] { ("logLevel", logLevel.ToString()) },
            Exception,
            nameof(Handle));

        // The constructor accepts any HandledException, so a non-ApiException stops here after the
        // trace, with no dialog.
        if (Exception is not ApiException apiException)
        {
            return;
        }

        if (apiException.StatusCode is >= ServerErrorStatusMinValue and <= ServerErrorStatusMaxValue)
        {
            var title = Resources.Strings.AppServerError;
            var text = Resources.Strings.AppPleaseRetry;

            if (apiException.StatusCode == ServerErrorServiceUnavailableValue)
            {
                title = Resources.Strings.AppServiceUnavailableErrorTitle;
                text = Resources.Strings.AppServiceUnavailableErrorText;
            }

            ShowDialog(title, text);
        }
    }
}
