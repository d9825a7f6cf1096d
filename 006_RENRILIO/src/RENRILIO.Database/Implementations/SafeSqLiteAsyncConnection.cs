/*
 * SQLite connection that runs transactional work one batch at a time and hands a failed batch to
 * the job scheduler for a retry. A static semaphore admits one transaction at a time. On success
 * it is released in the finally block. After a failure it stays held until the scheduler reports
 * the retry outcome through OnRunQueriesInTransactionSafelyCompleted.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RENRILIO.Application;
using RENRILIO.Exceptions;
using RENRILIO.Reporting;
using RENRILIO.Extensions;
using SQLite;

namespace RENRILIO.Database.SqliteImpl
{
    public class SafeSqLiteAsyncConnection : SqLiteAsyncConnection, ISafeAsyncConnection
    {
        private readonly IJobScheduler jobScheduler;

        private CancellationTokenSource retryQueriesTransactionCts;
        private static readonly TimeSpan transactionRetryTimeout = TimeSpan.FromSeconds(1);
        /// <summary>
        /// Static, so the one-at-a-time rule spans every instance of this class.
        /// </summary>
        private static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);

        public SafeSqLiteAsyncConnection(IJobScheduler jobScheduler, SQLiteConnectionString connectionString) : base(connectionString)
        {
            this.jobScheduler = jobScheduler;
        }

        public virtual async Task RunQueriesInTransactionSafelyAsync(Action queriesAction, string queriesDescription)
        {
            try
            {
                await semaphoreSlim.WaitAsync();
                RenrilioLogger.Info<SafeSqLiteAsyncConnection>($"{queriesDescription} transaction is going to start.");
                await RunInTransactionAsync(_ => queriesAction());
            }
            catch (Exception ex)
            {
                var runInTransactionEx = new RunQueriesInTransactionSafelyException(ex, $"{queriesDescription} transaction could not be completed. Retry is scheduled.");
                runInTransactionEx.Handle();
                // A non-null token source marks a pending retry, and the finally block uses it to
                // leave the semaphore held for the retry.
                retryQueriesTransactionCts = new CancellationTokenSource();
                // The same queries run again through the scheduler with the one-second timeout and
                // this token. The completion callback then gets an exception or null.
                this.jobScheduler.ScheduleRepetitiveWithTimeout(() => RunInTransactionAsync(_ => queriesAction()),
                    transactionRetryTimeout, ex => OnRunQueriesInTransactionSafelyCompleted(ex, queriesDescription),
                    retryQueriesTransactionCts.Token);
            }
            finally
            {
                // The success log and the release happen only when no retry was scheduled.
                if (retryQueriesTransactionCts == null)
                {
                    RenrilioLogger.Info<SafeSqLiteAsyncConnection>($"{queriesDescription} transaction completed successfully.");
                    semaphoreSlim.Release();
                }
            }
        }

        protected virtual void OnRunQueriesInTransactionSafelyCompleted(Exception exception, string method)
        {
            // Cleared before the release, so the next call's finally block does not see a stale
            // pending retry.
            retryQueriesTransactionCts = null;

            if (exception != null)
            {
                RenrilioLogger.Error<SafeSqLiteAsyncConnection>($"{method} was not finished successfully!", exception);
            }
            else
            {
                RenrilioLogger.Info<SafeSqLiteAsyncConnection>($"Retry of {method} transaction completed successfully.");
            }
            
            semaphoreSlim.Release();
        }
    }
}
