/*
 * Android screen for choosing transport documents from a list, driven by MvvmCross bindings to
 * TransportDocumentsSelectViewModel. InitView looks up the widgets and then sets up the recycler
 * view and the menu button. CreateBindings connects those widgets to view-model properties and
 * commands, including the totals, the selection counter, refresh and the empty state. The popup
 * menu reaches the view model only through SelectAllCommand and CancelSelectionCommand, which are
 * filled in by binding. The weak click subscription made in SetupMenuButton is kept in a field so
 * Dispose can release it.
 */
using System;
using System.Linq.Expressions;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.Decorators;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders;
using Assistant.Droid.ViewHolders.TransportDocuments.Creating;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Droid.Views.Controls;
using Assistant.Extensions;
using Assistant.ViewModel;
using Assistant.ViewModel.TransportDocuments.Creating;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.ViewPager.Widget;
using RENRILIO.Commands;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Tabs;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.WeakSubscription;
using RENRILIO.UI.Platforms.Droid.Adapters;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.DroidX;
using Assistant.Resources;

namespace Assistant.Droid.Views.Activities.TransportDocuments.Creating
{
    /// <summary>
    /// The activity is locked to portrait orientation.
    /// </summary>
    [Activity(Label = "TransportDocumentsSelectActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TransportDocumentsSelectActivity : AssistantBaseActivity<TransportDocumentsSelectViewModel>,
        PopupMenu.IOnMenuItemClickListener
    {
        private ImageButton _backButton;
        private TextView _titleTextView;
        private MvxRecyclerView _recyclerView;
        private ImageButton _menuButton;
        private TextView _selectedCounterTextView;
        private TextView _toPayTitleTextView;
        private TextView _toPayTextView;
        private TextView _totalPriceTitleTextView;
        private TextView _totalPriceTextView;
        private TextView _paidTitleTextView;
        private TextView _paidTextView;
        private TextView _weightTitleTextView;
        private TextView _weightTextView;
        private Button _confirmationButton;
        private MvxSwipeRefreshLayout _swipeRefreshLayout;
        private FrameLayout _loadingLayout;
        private EmptyView _emptyView;
        private CoordinatorLayout _swipeContainerView;

        /// <summary>
        /// InitView looks up its views by id in the layout passed to the base constructor here.
        /// </summary>
        public TransportDocumentsSelectActivity() : base(Resource.Layout.activity_transport_documents_select) { }

        /// <summary>
        /// This property and the next are set by binding in CreateBindings, so OnMenuItemClick can
        /// run view-model commands without touching ViewModel directly. They stay null until
        /// binding assigns them, which is why they are called with ?.
        /// </summary>
        public ISafeCommand SelectAllCommand { get; set; }
        public ISafeCommand CancelSelectionCommand { get; set; }

        /// <summary>
        /// No layout id is given for the base loading view; this screen shows its own
        /// _loadingLayout, bound to IsInitialLoading.
        /// </summary>
        protected override int? LoadingViewLayoutId => null;

        /// <summary>
        /// Base.OnBackPressed is not called, so the back key does not finish the activity by
        /// itself. Closing is left to CloseCommand, and the task it returns is not awaited.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel?.CloseCommand.ExecuteAsync(false);
        }

        protected override void InitView()
        {
            base.InitView();

            _backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            _menuButton = FindViewById<ImageButton>(Resource.Id.menuButton);
            _confirmationButton = FindViewById<Button>(Resource.Id.confirmButton);
            _selectedCounterTextView = FindViewById<TextView>(Resource.Id.selectedCounterTextView);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _toPayTitleTextView = FindViewById<TextView>(Resource.Id.toPayTitleTextView);
            _toPayTextView = FindViewById<TextView>(Resource.Id.toPayTextView);
            _totalPriceTitleTextView = FindViewById<TextView>(Resource.Id.totalPriceTitleTextView);
            _totalPriceTextView = FindViewById<TextView>(Resource.Id.totalPriceTextView);
            _paidTitleTextView = FindViewById<TextView>(Resource.Id.paidTitleTextView);
            _paidTextView = FindViewById<TextView>(Resource.Id.paidTextView);
            _weightTitleTextView = FindViewById<TextView>(Resource.Id.weightBruttoTitleTextView);
            _weightTextView = FindViewById<TextView>(Resource.Id.weightBruttoTextView);
            _swipeRefreshLayout = FindViewById<MvxSwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            _loadingLayout = FindViewById<FrameLayout>(Resource.Id.loadingLayout);
            _emptyView = FindViewById <EmptyView>(Resource.Id.emptyView);
            // The empty view's action button is hidden, so the empty state shows only its title.
            _emptyView.ActionButton.Visibility = ViewStates.Gone;
            _swipeContainerView = FindViewById<CoordinatorLayout>(Resource.Id.swipeContainerView);

            // Both setup calls use _recyclerView and _menuButton, so they must run after the
            // lookups above.
            SetupRecyclerView();
            SetupMenuButton();
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<TransportDocumentsSelectViewModel>, TransportDocumentsSelectViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(_titleTextView).ToLocalizationId(nameof(Strings.TransportDocumentsAddDocumentTitle));
            bindingSet.Bind(_backButton).To(vm => vm.CloseCommand);
            // The back button tint is new_delete_red while HasChanges is true and app_blue
            // otherwise.
            bindingSet.Bind(_backButton).For(v => v.BindTint()).To(vm => vm.HasChanges).WithBoolConversion(Resource.Color.new_delete_red.GetColor(), Resource.Color.app_blue.GetColor());
            // The adapter serves two row kinds: selectable document items use
            // TransportDocumentSelectableViewHolder, and DateTitleItemViewModel headers use
            // DateTitleViewHolder. Each kind has its own layout.
            bindingSet.Bind(_recyclerView.BindMultiItems<RecyclerViewBindableAdapter, TransportDocumentsSelectableItemViewModel, TransportDocumentSelectableViewHolder>(BindingContext, Resource.Layout.list_item_transport_document_selectable)
                                         .BindItem<DateTitleItemViewModel, DateTitleViewHolder>(Resource.Layout.list_header_with_title_inside))
                      .For(v => v.ItemsSource).To(vm => vm.Items);
            // A long press goes to SelectDocumentCommand, and a normal tap goes to
            // OpenDocumentCommand.
            bindingSet.Bind(_recyclerView).For(v => v.ItemLongClick).To(vm => vm.SelectDocumentCommand);
            bindingSet.Bind(_recyclerView).For(v => v.ItemClick).To(vm => vm.OpenDocumentCommand);

            bindingSet.Bind(_selectedCounterTextView).To(vm => vm.SelectedItemsCount);
            bindingSet.Bind(_selectedCounterTextView).For(v => v.BindVisible()).To(vm => vm.SelectedItemsCount).WithConversion<NullToBoolConverter>();

            bindingSet.Bind(_toPayTitleTextView).ToLocalizationId(nameof(Strings.TransportToPayTitle));
            bindingSet.Bind(_totalPriceTitleTextView).ToLocalizationId(nameof(Strings.TransportTotalPriceTitle));
            bindingSet.Bind(_paidTitleTextView).ToLocalizationId(nameof(Strings.TransportPaidTitle));
            bindingSet.Bind(_weightTitleTextView).ToLocalizationId(nameof(Strings.TransportWeightBruttoTitle));
            bindingSet.Bind(_toPayTextView).To(vm => vm.TotalToPayStringPresentation);
            bindingSet.Bind(_totalPriceTextView).To(vm => vm.TotalPriceStringPresentation);
            bindingSet.Bind(_paidTextView).To(vm => vm.TotalPaidStringPresentation);
            bindingSet.Bind(_weightTextView).To(vm => vm.TotalWeightStringPresentation);

            bindingSet.Bind(_confirmationButton).For(v => v.BindText()).ToLocalizationId(nameof(Strings.SaveTitle));
            bindingSet.Bind(_confirmationButton).To(vm => vm.ConfirmSelectedCommand);
            // The save button, the empty view and the swipe container all follow Items.IsEmpty.
            // When the list is empty, the button and the list container are hidden and the empty
            // view is shown. When it has items, the opposite holds.
            bindingSet.Bind(_confirmationButton).For(v => v.BindHidden()).To(vm => vm.Items.IsEmpty);

            // The activity binds to itself here so the view model's commands land in the public
            // properties that the popup menu handler reads.
            bindingSet.Bind(this).For(v => v.SelectAllCommand).To(vm => vm.SelectAllCommand);
            bindingSet.Bind(this).For(v => v.CancelSelectionCommand).To(vm => vm.CancelSelectionCommand);

            bindingSet.Bind(_swipeRefreshLayout).For(v => v.RefreshCommand).To(vm => vm.RefreshCommand);
            // The refresh spinner follows RefreshCommand.IsExecuting, so it stops when the command
            // finishes.
            bindingSet.Bind(_swipeRefreshLayout).For(v => v.Refreshing).To(vm => vm.RefreshCommand.IsExecuting);

            bindingSet.Bind(_loadingLayout).For(v => v.BindVisible()).To(vm => vm.IsInitialLoading);
            bindingSet.Bind(_emptyView).For(v => v.BindVisible()).To(vm => vm.Items.IsEmpty);
            bindingSet.Bind(_emptyView).For(v => v.Title).ToLocalizationId(nameof(Strings.TradeDocumentsUserSalesNotFound));
            bindingSet.Bind(_swipeContainerView).For(v => v.BindHidden()).To(vm => vm.Items.IsEmpty);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the token ends the click subscription, and setting it to null means a
            // second Dispose call skips this step.
            if (_menuWeakSubscription != null)
            {
                _menuWeakSubscription.Dispose();
                _menuWeakSubscription = null;
            }

            base.Dispose(disposing);
        }

        private void SetupRecyclerView()
        {
            var layoutManager = new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);
            _recyclerView.SetLayoutManager(layoutManager);

            // Only the last decoration argument is nonzero: margin_normal, read as an int
            // dimension, is applied to every item.
            var offsetBottom = Resource.Dimension.margin_normal.GetIntDimen();
            var decor = new RecyclerItemDecoration(0, 0, 0, offsetBottom);
            _recyclerView.AddItemDecoration(decor);
        }

        /// <summary>
        /// This holds the token from WeakSubscribe. It stays null until SetupMenuButton runs and is
        /// cleared again in Dispose.
        /// </summary>
        private IDisposable _menuWeakSubscription;

        private void SetupMenuButton()
        {
            // The subscription is weak, and the returned token is stored so Dispose can detach the
            // handler.
            _menuWeakSubscription = _menuButton.WeakSubscribe(nameof(View.Click), OnMenuButtonClicked);
        }

        private void OnMenuButtonClicked(object sender, System.EventArgs eventArgs)
        {
            // A new popup is built on every click, anchored to the menu button, with this activity
            // as its item-click listener.
            var popup = new PopupMenu(this, _menuButton);
            popup.SetOnMenuItemClickListener(this);
            popup.MenuInflater?.Inflate(Resource.Menu.transport_documents_select_menu, popup.Menu);
            popup.Show();
        }

        /// <summary>
        /// This handles clicks on the popup items. Select-all and cancel-selection run their bound
        /// commands and return true. Any other id falls back to OnOptionsItemSelected, and its
        /// result is returned.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_select_all:
                    {
                        SelectAllCommand?.Execute();
                        break;
                    }
                case Resource.Id.menu_cancel_selection:
                    {
                        CancelSelectionCommand?.Execute();
                        break;
                    }
                default:
                    return base.OnOptionsItemSelected(item);
            }

            return true;
        }

    }
}
