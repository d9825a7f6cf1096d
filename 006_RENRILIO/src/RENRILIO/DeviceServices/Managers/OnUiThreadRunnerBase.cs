/*
 * Builds awaitable UI-thread calls on top of one abstract Run that subclasses implement to
 * dispatch an action.
 */
namespace RENRILIO.DeviceServices.Managers;

public abstract class OnUiThreadRunnerBase : IOnUiThreadRunner
{
    public abstract void Run(Action action);

    /// <summary>
    /// Completes when Run returns; if Run only posts the action, that can be before the action has
    /// executed.
    /// </summary>
    public virtual Task RunAsync(Action action)
    {
        return Task.Run(() => { Run(action); });
    }

    public virtual async Task<TResult?> RunAsync<TResult>(Func<Task<TResult?>> func)
    {
        // The completion source carries the func's result or exception from the UI thread back to
        // the awaiting caller via RunActionAsync.
        var taskCompletionSource = new TaskCompletionSource<TResult?>();

        Run(async () => { await RunActionAsync(func, taskCompletionSource); });

        var result = await taskCompletionSource.Task;
        return result;
    }

    public virtual async Task RunAsync(Func<Task> func)
    {
        await RunAsync<bool>(async () =>
        {
            await func.Invoke();
            return true;
        });
    }

    protected virtual async Task RunActionAsync<TResult>(Func<Task<TResult?>> func,
        TaskCompletionSource<TResult?> taskCompletionSource)
    {
        try
        {
            var result = await func.Invoke();
            taskCompletionSource.SetResult(result);
        }
        catch (Exception exception)
        {
            taskCompletionSource.SetException(exception);
        }
    }
}
