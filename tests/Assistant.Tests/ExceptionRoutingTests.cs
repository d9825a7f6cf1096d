/*
 * Exercises exception routing and retrying against the app started by the shared StartedApp
 * fixture. The first two tests register a dialog that records what it shows and a runner that
 * calls UI work at once. Each then throws an ApiException with status 503, from a SafeAsyncCommand
 * or from a wrapped async start, and waits for the dialog the handler shows. The last two tests
 * check two things: the job scheduler repeats a failing job until it succeeds, and a second
 * registration of the ApiException handler throws.
 */
using Acr.UserDialogs;
using Assistant.ExceptionHandlers;
using Assistant.Wrappers;
using RENRILIO.Application;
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
        // These registrations give the handler a recording dialog and a runner that calls the
        // action on the calling thread.
        BaseCompositionRoot.Container.RegisterSingleton<IDialog>(() => dialog);
        BaseCompositionRoot.Container.RegisterSingleton<IOnUiThreadRunner>(() => new InlineUiThreadRunner());

        var command = new SafeAsyncCommand(() => throw new ApiException("Service Unavailable") { StatusCode = 503 });
        await command.ExecuteAsync();

        // The dialog can be shown after ExecuteAsync returns, so the test awaits the recorded
        // call. It fails after five seconds instead of hanging.
        var shown = await dialog.Shown.Task.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal((Resources.Strings.AppServiceUnavailableErrorTitle, Resources.Strings.AppServiceUnavailableErrorText), shown);
        // The command must leave its executing state even though its action threw.
        Assert.False(command.IsExecuting);
    }

    // The splash screen's start runs wrapped: what its work throws after an await still reaches the handler.
    [Fact]
    public async Task ServerErrorAfterAnAwait_InAWrappedStart_IsRoutedToItsHandler_NotThrown()
    {
        var dialog = new RecordingDialog();
        BaseCompositionRoot.Container.RegisterSingleton<IDialog>(() => dialog);
        BaseCompositionRoot.Container.RegisterSingleton<IOnUiThreadRunner>(() => new InlineUiThreadRunner());

        await SafeExecutionWrapper.WrapAsync(async () =>
        {
            // Task.Yield makes the throw happen after the first await, in a continuation, so the
            // exception travels through the returned task rather than being thrown at once.
            await Task.Yield();
            throw new ApiException("Service Unavailable") { StatusCode = 503 };
        });

        var shown = await dialog.Shown.Task.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal(Resources.Strings.AppServiceUnavailableErrorTitle, shown.Title);
    }

    // A database transaction that failed is retried until it succeeds once, then no more.
    [Fact]
    public async Task RetriedTransaction_RunsAgainOnlyUntilItSucceeds()
    {
        var runs = 0;
        var completed = new TaskCompletionSource<Exception>();
        // The test treats a callback with a null exception as success, and only that completes the
        // source.
        new JobScheduler().ScheduleRepetitiveWithTimeout(() =>
        {
            // Runs 1 and 2 throw and run 3 returns a completed task. Interlocked keeps the count
            // right if runs happen on other threads.
            if (Interlocked.Increment(ref runs) < 3) throw new IOException("database is locked");
            return Task.CompletedTask;
        }, TimeSpan.FromSeconds(5), exception => { if (exception is null) completed.TrySetResult(exception); });

        await completed.Task.WaitAsync(TimeSpan.FromSeconds(5));
        // The extra 300 ms gives a fourth run time to happen, so a final count of exactly 3 shows
        // the retries stopped.
        await Task.Delay(300);
        Assert.Equal(3, runs);
    }

    [Fact]
    public void RegisteringTheSameHandlerTwice_IsRefused()
    {
        // The ApiException handler is already registered during the app's start, so registering
        // the same pair again must throw.
        Assert.Throws<ArgumentException>(() => ExceptionHandlersRegistration.Register<ApiException, ApiExceptionHandler>());
    }

    /// <summary>
    /// Only ShowAsync records anything. TrySetResult keeps the first title and message, and later
    /// calls leave them as they are.
    /// </summary>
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

    /// <summary>
    /// Runs every action on the caller's thread, so the handler's UI work completes inside the
    /// test's await.
    /// </summary>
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
