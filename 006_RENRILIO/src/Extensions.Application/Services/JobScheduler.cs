/*
 * Runs async jobs on thread-pool tasks that are started and then discarded, so callers are not
 * blocked and see outcomes only through the returned task or the handlers they pass. The count
 * variant completes a TaskCompletionSource with the first successful result or the last failure.
 * The interval variants loop until cancelled and pause after each run. The timeout variant retries
 * back to back until a run succeeds or the time since the call passes the limit. No state is
 * shared between calls.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENRILIO.Application;

public class JobScheduler : IJobScheduler
{
    public Task<TResult> ScheduleRepetitiveWithCount<TResult>(Func<Task<TResult>> job, uint repeatCount, Action<Exception> exceptionHandler = default, CancellationToken cancellationToken = default)
    {
        var tcs = new TaskCompletionSource<TResult>();

        var _ = Task.Run(async () =>
        {
            // repeatCount is decremented on each check, so 3 gives at most three attempts: the
            // checks see 3, 2 and 1 and leave it at 2, 1 and 0, and a fourth check sees 0 and
            // stops.
            while (!cancellationToken.IsCancellationRequested && repeatCount-- > 0)
            {
                try
                {
                    var result = await job.Invoke();
                    tcs.TrySetResult(result);
                    
                    break;
                }
                catch (Exception exception)
                {
                    exceptionHandler?.Invoke(exception);
                    
                    // Only the last permitted attempt's exception reaches the task; earlier ones
                    // go only to exceptionHandler. With 3, failures leave repeatCount at 2 and
                    // then 1, so only the third failure is set.
                    if (repeatCount == 0)
                    {
                        tcs.TrySetException(exception);
                    }
                }
            }
            
            // Reached after a success, after the final failure, or on cancellation. TrySet calls
            // do nothing on a task that is already completed, so this cancels only when nothing
            // was set, which includes a repeatCount that starts at 0.
            tcs.TrySetCanceled(cancellationToken);
            return tcs.Task;
            
        }).ConfigureAwait(false);

        return tcs.Task;
    }

    /// <summary>
    /// This overload is not on IJobScheduler and takes no handler, so an exception from job ends
    /// the loop inside the discarded task.
    /// </summary>
    public void ScheduleRepetitiveWithInterval(Func<Task> job, TimeSpan timeInterval, CancellationToken cancellationToken = default)
    {
        var _ = Task.Run(async () =>
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                await job.Invoke();
                // Cancelling during the delay makes Task.Delay throw, which also ends the loop.
                await Task.Delay(timeInterval, cancellationToken);
            }

        }, cancellationToken).ConfigureAwait(false);
    }

    public void ScheduleRepetitiveWithInterval(Func<Task> job, TimeSpan timeInterval, Action<Exception> completedHandler, CancellationToken cancellationToken = default)
    {
        var _ = Task.Run(async () =>
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                Exception exception = null;
                
                try
                {
                    await job.Invoke();
                }
                catch (Exception e)
                {
                    exception = e;
                }
                finally
                {
                    // Called after every run, with null on success and the caught exception
                    // otherwise; the loop continues either way.
                    completedHandler?.Invoke(exception);
                }
                
                await Task.Delay(timeInterval, cancellationToken);
            }

        }, cancellationToken).ConfigureAwait(false);
    }

    public void ScheduleRepetitiveWithTimeout(Func<Task> job, TimeSpan timeout, Action<Exception> completedHandler, CancellationToken cancellationToken = default)
    {
        // Captured at the call rather than when the task starts, so time spent queued on the
        // thread pool counts against the timeout.
        var startTimestamp = DateTimeOffset.Now;
        
        var _ = Task.Run(async () =>
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                Exception exception = null;
                
                try
                {
                    if (DateTimeOffset.Now - startTimestamp < timeout)
                    {
                        await job.Invoke();
                    }
                    else
                    {
                        // Once the limit has passed, no further run starts; throwing here lets the
                        // handler be told one last time before the loop ends.
                        throw new TimeoutException();
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }
                finally
                {
                    completedHandler?.Invoke(exception);
                }

                // Stops on success or on the timeout thrown above. Any other failure, including a
                // TimeoutException thrown by job before the limit, retries at once with no delay.
                // Example: timeout 10 s and each run fails after 4 s, so runs start at 0, 4 and 8
                // s, and the check at 12 s throws and breaks.
                if (exception is null || (exception is TimeoutException && DateTimeOffset.Now - startTimestamp >= timeout))
                {
                    break;
                }
            }

        }, cancellationToken).ConfigureAwait(false);
    }
}
