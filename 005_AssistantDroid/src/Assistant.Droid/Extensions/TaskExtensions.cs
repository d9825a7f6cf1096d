using Android.Gms.Extensions;

namespace Assistant.Droid.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// A .NET task that completes with the Play Services task (its result, failure or cancellation).
        /// </summary>
        public static System.Threading.Tasks.Task<TResult> ToAwaitableTask<TResult>(this Android.Gms.Tasks.Task task)
            where TResult : Java.Lang.Object
        {
            return task.AsAsync<TResult>();
        }
    }
}
