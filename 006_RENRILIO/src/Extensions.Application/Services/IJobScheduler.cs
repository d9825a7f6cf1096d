/*
 * Contract for running an async job repeatedly in the background: a fixed number of attempts until
 * one succeeds, a loop with a pause between runs, or retries until a time limit passes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENRILIO.Application;

public interface IJobScheduler
{
    Task<TResult> ScheduleRepetitiveWithCount<TResult>(Func<Task<TResult>> job, uint repeatCount, Action<Exception> exceptionHandler = null, CancellationToken cancellationToken = default);
    void ScheduleRepetitiveWithInterval(Func<Task> job, TimeSpan timeInterval, Action<Exception> completedHandler, CancellationToken cancellationToken = default);
    void ScheduleRepetitiveWithTimeout(Func<Task> job, TimeSpan timeout, Action<Exception> completedHandler, CancellationToken cancellationToken = default);
}
