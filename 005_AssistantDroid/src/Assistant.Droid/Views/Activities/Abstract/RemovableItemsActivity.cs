/*
 * Base activity for a screen whose list items can be swiped away and the deletion undone. InitView
 * sets up the recycler view through overridable layout manager, decorator and swipe callback
 * hooks, and creates a circular countdown indicator. The view model's ItemDeletedInteraction is
 * bound to this activity's property. Each request it raises opens an undo snackbar that carries
 * the indicator and counts down once a second on a System.Timers timer. The snackbar, its callback
 * and the timer are shared fields, reused and reset on every new deletion.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Common;
using Assistant.Droid.Adapters;
using Assistant.Droid.Callbacks;
using Assistant.Droid.Decorators;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.Views.Controls;
using Assistant.Extensions;
using Assistant.InteractionRequests;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using RENRILIO.ViewModel;
using Google.Android.Material.Snackbar;
using Microsoft.Maui.ApplicationModel;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.WeakSubscription;
using MvvmCross.ViewModels;
using System;
using System.Timers;
using MvxRecyclerView = MvvmCross.DroidX.RecyclerView.MvxRecyclerView;
using Timer = System.Timers.Timer;

namespace Assistant.Droid.Views.Activities.Abstract
{
    public class RemovableItemsActivity<TViewModel, TItemViewModel, TRemovableItemViewModel>
        : AssistantBaseActivity<TViewModel>
        where TViewModel : ChildWithRemovableItemsViewModel<TItemViewModel, TRemovableItemViewModel>
        where TItemViewModel : MvxItemViewModel
        where TRemovableItemViewModel : IRemovableItemViewModel
    {
        private MvxRecyclerView _recyclerView;

        /// <summary>
        /// Weak subscription to the current interaction's Requested event; replaced whenever a new
        /// interaction is assigned.
        /// </summary>
        private IDisposable _onInteractionRequestedSubscription;

        private IMvxInteraction<DeletedItemRequest<TRemovableItemViewModel>> _itemDeletedInteraction;

        private Snackbar _snackbar;
        private View _snackbarLayout;
        private View _snackbarAnchorView;
        private CircularProgressTextIndicator _progressIndicator;

        /// <summary>
        /// Countdown timer. DisposeTimer releases it and sets the field back to null.
        /// </summary>
        private Timer _timer;

        private SnackbarCallback _snackbarCallback;

        /// <summary>
        /// Whole seconds left in the countdown. It starts at the undo duration's seconds and drops
        /// by one on each tick.
        /// </summary>
        private double _timerLeftTime;

        public RemovableItemsActivity(int layoutId)
            : base(layoutId)
        { }

        public IMvxInteraction<DeletedItemRequest<TRemovableItemViewModel>> ItemDeletedInteraction
        {
            get => _itemDeletedInteraction;
            // The old subscription is disposed before the new interaction is stored, so re-binding
            // never leaves two Requested handlers on this activity. The subscription is weak, so
            // the interaction does not keep the activity alive.
            set
            {
                DisposeItemDeletedInteraction();
                _itemDeletedInteraction = value;
                _onInteractionRequestedSubscription = _itemDeletedInteraction
                    .WeakSubscribe<IMvxInteraction<DeletedItemRequest<TRemovableItemViewModel>>, MvxValueEventArgs<DeletedItemRequest<TRemovableItemViewModel>>>(
                        nameof(IMvxInteraction<DeletedItemRequest<TRemovableItemViewModel>>.Requested),
                        OnItemDeletedInteractionRequested);
            }
        }

        protected MvxRecyclerView RecyclerView => _recyclerView;

        /// <summary>
        /// Subclasses can override this to show the snackbar in a different container view.
        /// </summary>
        protected virtual int SnackbarLayoutId => Resource.Id.minimumShadowSnackbar;

        #region Overrides

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // With no callback, no snackbar was set up and there is nothing to detach. Otherwise
            // the callback is removed from the snackbar and dropped.
            if (_snackbarCallback == null)
            {
                return;
            }
            _snackbar?.RemoveCallback(_snackbarCallback);
            _snackbarCallback = null;
        }

        #endregion

        #region Virtual methods

        protected virtual void SetRecyclerViewDecorator()
        {
            // Default item decoration; subclasses replace it by overriding this method.
            CartItemsDecorator decorator = new CartItemsDecorator(7, 14);
            _recyclerView.AddItemDecoration(decorator);
        }

        protected virtual void SetRecyclerViewLayoutManager()
        {
            DisabledItemsAnimationLinearLayoutManager layoutManager =
                new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);
            _recyclerView.SetLayoutManager(layoutManager);
        }

        protected virtual SwipeToDeleteCallback<TRemovableItemViewModel> GetSwipeToDeleteCallback()
        {
            // Default swipe callback, built with 0 and the Left | Right ItemTouchHelper flags.
            // SetRecyclerViewSwipeHandler wraps whatever this returns in an ItemTouchHelper.
            return new SwipeToDeleteCallback<TRemovableItemViewModel>(
                0,
                ItemTouchHelper.Left | ItemTouchHelper.Right);
        }

        #endregion

        #region Base overrides

        protected override void CreateBindings(
              MvxFluentBindingDescriptionSet<
                  MvvmCross.Platforms.Android.Views.IMvxAndroidView<TViewModel> , TViewModel
              > bindingSet)
        {
            base.CreateBindings(bindingSet);

            // Binding the activity itself sends the view model's interaction through the
            // ItemDeletedInteraction setter, which subscribes to it.
            bindingSet
              .Bind(this)
                .For(v => v.ItemDeletedInteraction)
                .To(vm => vm.ItemDeletedInteraction);
        }

        protected override void InitView()
        {
            base.InitView();

            // Both views must be found before any deletion request, because ShowUndoSnackbar uses
            // them as the snackbar parent and anchor.
            _snackbarLayout = FindViewById(SnackbarLayoutId);
            _snackbarAnchorView = FindViewById(Resource.Id.selectedItemsLayout);

            InitRecyclerView();
            // The indicator is created in code here and is only placed inside the snackbar when
            // StyleSnackbar runs.
            InitProgressIndicator();
        }

        #endregion

        /// <summary>
        /// An undoPosition of -1, the default, adds no undo action. Any position of 0 or more adds
        /// an action that undoes the deletion at that index.
        /// </summary>
        protected void ShowUndoSnackbar(string snackbarTitleText, int undoPosition = -1)
        {
            // The snackbar is created and styled only once, because styling inserts the progress
            // indicator into its text container and a view cannot be added to a second parent.
            // Later calls reuse it: they change the text and swap the old callback for a new one.
            if (_snackbar == null)
            {
                _snackbar = Snackbar.Make(
                    _snackbarLayout,
                    snackbarTitleText,
                    Snackbar.LengthLong);

                if (_snackbar == null)
                {
                    return;
                }

                StyleSnackbar();
                SetupSnackbar(undoPosition);
            }
            else
            {
                _snackbar.SetText(snackbarTitleText);
                _snackbar.RemoveCallback(_snackbarCallback);
                SetupSnackbar(undoPosition);
            }

            // Any running countdown is released before a new one starts, so only one timer ticks
            // at a time.
            if (_timer != null)
            {
                DisposeTimer();
            }

            // Progress restarts at zero and the text at the full duration in seconds, then the
            // timer and the snackbar start together.
            _progressIndicator.Progress = 0;
            _progressIndicator.ProgressText = Constants.UndoAnimationDuration.Seconds.ToString();
            StartTimer();

            _snackbar.Show();
        }

        private void StartTimer()
        {
            _timerLeftTime = Constants.UndoAnimationDuration.Seconds;

            // Ticks every 1000 ms, with OnTimerElapsed as the handler.
            _timer = TimerExtensions.CreateAndStart(1000, OnTimerElapsed, true);
        }

        private void DisposeTimer()
        {
            // Also handed to SnackbarCallback in SetupSnackbar, so the snackbar can end the
            // countdown through it. Clearing the field lets ShowUndoSnackbar skip disposal next
            // time.
            _timer?.DisposeTimer(OnTimerElapsed);
            _timer = null;
        }

        /// <summary>
        /// Raised by a System.Timers timer, so the text change is posted to the main thread.
        /// Example with a 5 second duration: the first tick leaves 4, shows "4" and sets progress
        /// to Ceiling(StepSize × 1). The fifth tick leaves 0 and sets Ceiling(StepSize × 5). The
        /// sixth drops to -1 and stops the timer.
        /// </summary>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            _timerLeftTime -= 1;

            if (_timerLeftTime >= 0)
            {
                MainThread.BeginInvokeOnMainThread(() => _progressIndicator.ProgressText = _timerLeftTime.ToString());

                double timeSpent = Constants.UndoAnimationDuration.Seconds - _timerLeftTime;
                int currentProgress = (int)(Math.Ceiling(_progressIndicator.StepSize * timeSpent));
                _progressIndicator.Progress = currentProgress;
            }
            else
            {
                // Below zero the timer is only stopped; disposal is left to DisposeTimer.
                _timer?.Stop();
                return;
            }
        }

        private void InitRecyclerView()
        {
            // The recycler view must be found before the three setup steps, since all of them use
            // _recyclerView.
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);

            SetRecyclerViewLayoutManager();
            SetRecyclerViewDecorator();
            SetRecyclerViewSwipeHandler();
        }

        private void InitProgressIndicator()
        {
            // Wrap-content size and centred, for its place inside the snackbar's text container.
            var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
            {
                Gravity = GravityFlags.Center
            };
            _progressIndicator = new CircularProgressTextIndicator(this)
            {
                Duration = Constants.UndoAnimationDuration.Seconds,
                LayoutParameters = layoutParams
            };
        }

        private void SetRecyclerViewSwipeHandler()
        {
            var swipeToDeleteCallback = GetSwipeToDeleteCallback();
            var itemTouchHelper = new ItemTouchHelper(swipeToDeleteCallback);
            itemTouchHelper.AttachToRecyclerView(_recyclerView);
        }

        private void StyleSnackbar()
        {
            _snackbar.SetActionTextColor((int)Android.Graphics.Color.Yellow);

            View snackbarView = _snackbar.View;
            snackbarView.SetBackgroundResource(Resource.Drawable.snackbar_background_style);

            var snackbarTextView = snackbarView.FindViewById<TextView>(Resource.Id.snackbar_text);
            // If the snackbar's message view is not found, the text styling is skipped and the
            // countdown indicator is never added.
            if (snackbarTextView is null)
            {
                return;
            }

            snackbarTextView.SetTextColor(Android.Graphics.Color.White);
            snackbarTextView.SetMaxLines(2);

            var textContainer = snackbarTextView.Parent as ViewGroup;
            // Index 0 places the indicator before the message text.
            textContainer.AddView(_progressIndicator, 0);
        }

        private void SetupSnackbar(int undoPosition)
        {
            // A fresh callback is created on each setup. ShowUndoSnackbar removes the previous one
            // first, so only one is attached at a time.
            _snackbarCallback = new SnackbarCallback(DisposeTimer);
            _snackbar.AddCallback(_snackbarCallback);

            // The duration in milliseconds matches the countdown; for example, 5 seconds gives
            // 5000.
            _snackbar.SetDuration(Constants.UndoAnimationDuration.Seconds * 1000);
            _snackbar.SetAnchorView(_snackbarAnchorView);

            // The undo action calls the adapter's UndoDeleteItemAt with the captured position.
            // When the adapter is not a SwipeableSingleSelectionRecyclerAdapter, it falls back to
            // the view model's UndoDeleteCommand.
            if (undoPosition > -1)
            {
                var adapter = _recyclerView.GetAdapter() as SwipeableSingleSelectionRecyclerAdapter<TRemovableItemViewModel>;
                Action<View> onUndoDelete = (v) => adapter.UndoDeleteItemAt(undoPosition);

                if (adapter is null)
                {
                    onUndoDelete = (v) => ViewModel?.UndoDeleteCommand?.Execute();
                }

                _snackbar.SetAction(Strings.UndoDeleteActionTitle, onUndoDelete);
            }
        }

        private void OnItemDeletedInteractionRequested(
            object sender,
            MvxValueEventArgs<DeletedItemRequest<TRemovableItemViewModel>> args)
        {
            string itemTitle = args.Value.ItemTitle;
            int? itemPosition = args.Value.ItemPosition;

            // UndoDeleteTitle is a format string that receives the item title. The position is
            // passed on so the snackbar can offer undo.
            string snackbarTitleText = string.Format(Strings.UndoDeleteTitle, itemTitle);
            ShowUndoSnackbar(snackbarTitleText, itemPosition.Value);
        }

        #region Disposing

        /// <summary>
        /// Called from the ItemDeletedInteraction setter before a new subscription replaces the old
        /// one.
        /// </summary>
        private void DisposeItemDeletedInteraction()
        {
            _onInteractionRequestedSubscription?.Dispose();
            _onInteractionRequestedSubscription = null;
        }

        #endregion

    }
}
