/*
 * Swipe-to-refresh layout that forwards the platform Refresh gesture to a bindable RefreshCommand,
 * and skips it when the command is unset or cannot execute.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.SwipeRefreshLayout.Widget;
using RENRILIO.Commands;
using System;
using System.Diagnostics.CodeAnalysis;
using MvvmCross.WeakSubscription;

namespace RENRILIO.UI.Platforms.Droid.Views.Controls
{
    /// <summary>
    /// Register exposes the class to Java under this name, so layout files can reference it.
    /// </summary>
    [Register("renrilio.RenrilioSwipeRefreshLayout")]
    public class RenrilioSwipeRefreshLayout : SwipeRefreshLayout
    {
        public ISafeAsyncCommand RefreshCommand { get; set; }
        
        public RenrilioSwipeRefreshLayout(Context context, IAttributeSet attrs)
            : base(context, attrs) 
        {
            // A weak subscription, so the event source does not hold this layout strongly through
            // the handler.
            refreshSubscription = this.WeakSubscribe(nameof(Refresh), OnRefresh);
        }
        
        [SuppressMessage("ReSharper", "CA2213")]
        private IDisposable refreshSubscription;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the subscription stops refresh events from reaching a disposed view;
                // setting it to null makes a second Dispose harmless.
                refreshSubscription?.Dispose();
                refreshSubscription = null;
            }

            base.Dispose(disposing);
        }

        private void OnRefresh(object sender, System.EventArgs args)
        {
            ExecuteRefreshCommand(RefreshCommand);
        }

        private static void ExecuteRefreshCommand(ISafeAsyncCommand command)
        {
            if (command == null)
                return;

            if (!command.CanExecute(null))
                return;

            // Started without awaiting, so the gesture handler returns at once.
            command.ExecuteAsync(false);
        }
    }
}
