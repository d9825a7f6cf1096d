using Acr.UserDialogs;
using Assistant.ExceptionHandlers;
using RENRILIO.Commands;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Dialog;
using RENRILIO.ExceptionHandlers;
using RENRILIO.Exceptions;
using RENRILIO.IoC.Abstract;
using Xunit;

namespace Assistant.Tests;

// What every screen's commands rest on: an exception thrown inside a SafeAsyncCommand is routed to the handler
// Assistant.App registered for its type, which tells the user through the app's dialog.
[Collection(nameof(StartedApp))]
public class ExceptionRoutingTests
{
    [Fact]
    public async Task ServerErrorInCommand_IsRoutedToApiExceptionHandler_WhichShowsTheServiceUnavailableDialog()
    {
        var dialog = new RecordingDialog();
        BaseCompositionRoot.Container.RegisterSingleton<IDialog>(() => dialog);
        BaseCompositionRoot.Container.RegisterSingleton<IOnUiThreadRunner>(() => new InlineUiThreadRunner());

        var command = new SafeAsyncCommand(() => throw new ApiException("Service Unavailable") { StatusCode = 503 });
        await command.ExecuteAsync();

        var shown = await dialog.Shown.Task.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal((Resources.Strings.AppServiceUnavailableErrorTitle, Resources.Strings.AppServiceUnavailableErrorText), shown);
        Assert.False(command.IsExecuting);
    }

    [Fact]
    public void RegisteringTheSameHandlerTwice_IsRefused()
    {
        Assert.Throws<ArgumentException>(() => ExceptionHandlersRegistration.Register<ApiException, ApiExceptionHandler>());
    }

    private sealed class RecordingDialog : IDialog
    {
        public TaskCompletionSource<(string Title, string Message)> Shown { get; } = new();

        public Task<bool> ShowAsync(string title, string message, string positiveButtonText = "Ок")
        {
            Shown.TrySetResult((title, message));
            return Task.FromResult(true);
        }

        public Task<bool> ShowYesNoAsync(string title, string message, string positiveButtonText, string negativeButtonText) => Task.FromResult(false);

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null) => Task.CompletedTask;

        public Task<DatePromptResult> DatePromptAsync(DatePromptConfig config, CancellationToken? cancelToken = null) => Task.FromResult<DatePromptResult>(null);
    }

    private sealed class InlineUiThreadRunner : IOnUiThreadRunner
    {
        public void Run(Action action) => action();

        public Task RunAsync(Action action)
        {
            action();
            return Task.CompletedTask;
        }

        public Task RunAsync(Func<Task> func) => func();

        public Task<TResult> RunAsync<TResult>(Func<Task<TResult>> func) => func();
    }
}
