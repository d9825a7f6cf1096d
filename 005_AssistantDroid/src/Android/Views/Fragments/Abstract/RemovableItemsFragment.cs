/*
 * Shows a list in an EndlessRecyclerView with swipe-to-delete and offers an undo snackbar when the
 * view model reports a deleted item. InitView builds the list (layout manager, decorator, swipe
 * handler), and CreateBindings pushes the view model's ItemDeletedInteraction into the property
 * setter, which subscribes to its Requested event. The handler formats the message and calls
 * ShowSnackbar with the item position, which leads into the InitSnackbar override here to attach
 * the undo action. The snackbar is dismissed on pause and on child back stack changes, and Dispose
 * releases both subscriptions.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Adapters;
using Assistant.Droid.Callbacks;
using Assistant.Droid.Decorators;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.Views.Controls;
using Assistant.InteractionRequests;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.WeakSubscription;
using System;

namespace Assistant.Droid.Views.Fragments.Abstract;

public abstract class RemovableItemsFragment<TViewModel, TItemViewModel, TRemovableItemViewModel> : SnackbarContainingFragment<TViewModel>
                                                                                                       where TViewModel : ChildWithRemovableItemsViewModel<TItemViewModel, TRemovableItemViewModel>
                                                                                                       where TItemViewModel : RENRILIO.ViewModel.MvxItemViewModel
                                                                                                       where TRemovableItemViewModel : IRemovableItemViewModel
{
    private EndlessRecyclerView _recyclerView;

    private IDisposable _onInteractionRequestedSubscription;

    private IDisposable _childFragmentManagerOnBackStackChangedSubscription;

    private MvvmCross.ViewModels.IMvxInteraction<DeletedItemRequest<TRemovableItemViewModel>> _itemDeletedInteraction;

    protected RemovableItemsFragment(int fragmentLayoutId) : base(fragmentLayoutId)
    {
    }

    public MvvmCross.ViewModels.IMvxInteraction<DeletedItemRequest<TRemovableItemViewModel>> ItemDeletedInteraction
    {
        get => _itemDeletedInteraction;
        set
        {
            // Drops the previous subscription first, so rebinding to a new interaction leaves no
            // old one still calling the handler.
            DisposeItemDeletedInteraction();

            _itemDeletedInteraction = value;

            // The subscription is weak and names the event by string, so the interaction does not
            // hold the fragment alive.
            _onInteractionRequestedSubscription = _itemDeletedInteraction.WeakSubscribe<MvvmCross.ViewModels.IMvxInteraction<DeletedItemRequest<TRemovableItemViewModel>>, MvvmCross.Base.MvxValueEventArgs<DeletedItemRequest<TRemovableItemViewModel>>>("Requested", OnItemDeletedInteractionRequested);
        }
    }

    protected EndlessRecyclerView RecyclerView => _recyclerView;

    public override void OnPause()
    {
        // Hides any pending undo snackbar when the screen goes to the background.
        DismissSnackbar();

        base.OnPause();
    }

    public override void OnViewCreated(View view, Bundle savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        // Runs after base.OnViewCreated so the child fragment manager is available.
        SubscribeToEvents();
    }

    public override void InitSnackbar(int undoPosition)
    {
        base.InitSnackbar(undoPosition);

        // A position of -1 (the ShowSnackbar default) means nothing can be undone, so any action
        // left over from a reused snackbar is cleared.
        if (undoPosition <= -1)
        {
            Snackbar?.SetAction(string.Empty, (Action<View>)null);

            return;
        }

        Action<View> undoAction;

        // A swipeable adapter restores the row itself at the captured position (e.g. undoPosition
        // 3 calls UndoDeleteItemAt(3)); any other adapter hands the undo to the view model's
        // UndoDeleteCommand.
        if (_recyclerView.GetAdapter() is SwipeableSingleSelectionRecyclerAdapter<TRemovableItemViewModel> adapter)
        {
            undoAction = v => adapter.UndoDeleteItemAt(undoPosition);
        }
        else
        {
            undoAction = v => ViewModel?.UndoDeleteCommand.Execute();
        }

        Snackbar?.SetAction(Strings.UndoDeleteActionTitle, undoAction);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            UnsubscribeFromEvents();
        }

        base.Dispose(disposing);
    }

    protected virtual void SetRecyclerViewDecorator()
    {
        // These two values are passed straight to CartItemsDecorator as end and bottom spacing.
        int endPadding = 7;
        int bottomPadding = 14;
        var cartItemsDecorator = new CartItemsDecorator(endPadding, bottomPadding);

        _recyclerView.AddItemDecoration(cartItemsDecorator);
    }

    protected virtual void SetRecyclerViewLayoutManager()
    {
        var layoutManager = new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);

        _recyclerView.SetLayoutManager(layoutManager);
    }

    protected virtual SwipeToDeleteCallback<TRemovableItemViewModel> GetSwipeToDeleteCallback()
    {
        // No drag directions (0); items can be swiped away to the left or right.
        return new SwipeToDeleteCallback<TRemovableItemViewModel>(0, ItemTouchHelper.Left | ItemTouchHelper.Right);
    }

    protected override void CreateBindings(MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.IMvxFragmentView<TViewModel>, TViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // When the view model supplies its interaction, the binding calls the setter above, and
        // that is what starts listening for deletions.
        bindingSet.Bind(this).For(v => v.ItemDeletedInteraction)
                  .To(vm => vm.ItemDeletedInteraction);
    }

    protected override void InitView()
    {
        base.InitView();

        // Runs after base.InitView, which has already found the snackbar views.
        InitRecyclerView();
    }

    protected virtual void SubscribeToEvents()
    {
        // ChildFragmentManager may be null, in which case no subscription is stored.
        _childFragmentManagerOnBackStackChangedSubscription = ChildFragmentManager?.WeakSubscribe("BackStackChanged", OnChildFragmentManagerBackStackChanged);
    }

    protected virtual void UnsubscribeFromEvents()
    {
        // Releases the deletion subscription together with the back stack one.
        DisposeItemDeletedInteraction();

        _childFragmentManagerOnBackStackChangedSubscription?.Dispose();
        _childFragmentManagerOnBackStackChangedSubscription = null;
    }

    protected virtual void OnChildFragmentManagerBackStackChanged(object sender, System.EventArgs e)
    {
        DismissSnackbar();
    }

    private void InitRecyclerView()
    {
        // The layout must contain recyclerView; the layout manager, decorator and swipe handler
        // are then applied in that order.
        _recyclerView = View.FindViewById<EndlessRecyclerView>(Resource.Id.recyclerView);

        SetRecyclerViewLayoutManager();

        SetRecyclerViewDecorator();

        SetRecyclerViewSwipeHandler();
    }

    private void SetRecyclerViewSwipeHandler()
    {
        var swipeToDeleteCallback = GetSwipeToDeleteCallback();
        // The callback comes from the virtual factory, so subclasses can change swipe directions
        // without touching this wiring.
        var itemTouchHelper = new ItemTouchHelper(swipeToDeleteCallback);

        itemTouchHelper.AttachToRecyclerView(_recyclerView);
    }

    private void OnItemDeletedInteractionRequested(object sender, MvvmCross.Base.MvxValueEventArgs<DeletedItemRequest<TRemovableItemViewModel>> args)
    {
        // ItemPosition must have a value here, because .Value is read unconditionally; the title
        // is inserted into the localized UndoDeleteTitle format.
        string itemTitle = args.Value.ItemTitle;
        int? itemPosition = args.Value.ItemPosition;

        string message = string.Format(Strings.UndoDeleteTitle, itemTitle);
        int undoPosition = itemPosition.Value;

        ShowSnackbar(message, undoPosition);
    }

    private void DisposeItemDeletedInteraction()
    {
        _onInteractionRequestedSubscription?.Dispose();
        _onInteractionRequestedSubscription = null;
    }
}
