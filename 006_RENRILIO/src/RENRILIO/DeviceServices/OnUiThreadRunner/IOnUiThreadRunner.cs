/*
 * Contract for running actions or async functions on the UI thread, with or without awaiting.
 */
using System;
using System.Threading.Tasks;

namespace RENRILIO.DeviceServices.Managers;

public interface IOnUiThreadRunner
{
    void Run(Action action);
    Task RunAsync(Action action);

    Task RunAsync(Func<Task> func);
    Task<TResult> RunAsync<TResult>(Func<Task<TResult>> func);
}
