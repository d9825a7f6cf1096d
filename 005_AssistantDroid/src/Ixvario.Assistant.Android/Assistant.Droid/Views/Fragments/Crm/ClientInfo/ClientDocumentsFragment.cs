/*
 * Lists a client's documents inside the client info tab layout, with pull-to-refresh, a loader and
 * an empty state. InitView finds the views in fragment_client_documents and hides the empty view's
 * action button. CreateBindings then drives the list, the bottom confirm button and the empty view
 * from the Items collection of ClientDocumentsViewModel. It also routes taps and long presses to
 * the view model's selection commands.
 */
using Acr.UserDialogs;
using Android.OS;
using Android.Views;
using Assistant.Droid.Adapters;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Crm.ClientForm;
using Assistant.ViewModel.Crm.ClientForm.Preview;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;

namespace Assistant.Droid.Views.Fragments.Crm.ClientInfo
{
    [MvxTabLayoutPresentation(
        ActivityHostViewModelType = typeof(ClientInfoRootViewModel),
        ViewModelType = typeof(ClientDocumentsViewModel),
        ViewType = typeof(ClientDocumentsFragment),
        TabLayoutResourceId = Resource.Id.tabLayout,
        ViewPagerResourceId = Resource.Id.pager,
        IsCacheableFragment = true,
        AddFragment = true,
        Tag = nameof(ClientDocumentsFragment)
    )]
    [Android.Runtime.Register(nameof(ClientDocumentsFragment))]
    public class ClientDocumentsFragment : AssistantBaseFragment<ClientDocumentsViewModel>
    {
        #region Fields

        /// <summary>
        /// All looked up by id in InitView, which also changes the empty view's action button
        /// before any binding is created.
        /// </summary>
        private global::MvvmCross.DroidX.MvxSwipeRefreshLayout _swipeRefreshLayout;
        private MvxRecyclerView _recyclerView;
        private MaterialButton _bottomActionButton;
        private View _loadingView;
        private Views.Controls.EmptyView _emptyView;

        #endregion

        #region Constructors


        public ClientDocumentsFragment() : base(Resource.Layout.fragment_client_documents)
        {

        }

        #endregion

        #region Methods

        protected override void InitView()
        {
            base.InitView();
            _swipeRefreshLayout = View.FindViewById<global::MvvmCross.DroidX.MvxSwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            _recyclerView = View.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _bottomActionButton = View.FindViewById<MaterialButton>(Resource.Id.doneActionButton);
            _loadingView = View.FindViewById<View>(Resource.Id.indeterminateLoader);
            _emptyView = View.FindViewById<Views.Controls.EmptyView>(Resource.Id.emptyView);
            // Nothing in this fragment binds the empty view's action button, so it is hidden up
            // front instead of showing with no action attached.
            _emptyView.ActionButton.Visibility = ViewStates.Gone;
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<global::MvvmCross.Platforms.Android.Views.IMvxFragmentView<ClientDocumentsViewModel>, ClientDocumentsViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet.Bind(_swipeRefreshLayout).For(v => v.RefreshCommand).To(vm => vm.RefreshCommand);
            // The refresh spinner mirrors the command's IsExecuting flag. It shows while
            // RefreshCommand runs and clears when the command finishes.
            bindingSet.Bind(_swipeRefreshLayout).For(v => v.Refreshing).To(vm => vm.RefreshCommand.IsExecuting);
            // The list mixes two row kinds. DateTitleItemViewModel items use DateTitleViewHolder
            // with date_title_item. TransportDocumentsSelectableItemViewModel items use
            // TransportDocumentSelectableViewHolder with list_item_transport_document_selectable.
            // The adapter chooses the holder by the item's type.
            bindingSet.Bind(_recyclerView.BindMultiItems<RENRILIO.UI.Platforms.Droid.Adapters.RecyclerViewBindableAdapter, ViewModel.DateTitleItemViewModel, ViewHolders.DateTitleViewHolder>(BindingContext, Resource.Layout.date_title_item).BindItem<ViewModel.TransportDocuments.Creating.Items.TransportDocumentsSelectableItemViewModel, ViewHolders.TransportDocuments.Creating.TransportDocumentSelectableViewHolder>(Resource.Layout.list_item_transport_document_selectable)).For(v => v.ItemsSource).To(vm => vm.Items);
            // A tap and a long press pass the pressed item to two separate commands.
            bindingSet.Bind(_recyclerView).For(v => v.ItemClick).To(vm => vm.SelectDocumentCommand);
            bindingSet.Bind(_recyclerView).For(v => v.ItemLongClick).To(vm => vm.LongSelectDocumentCommand);
            bindingSet.Bind(_bottomActionButton).To(vm => vm.ConfirmSelectedCommand);
            bindingSet.Bind(_bottomActionButton).For(v => v.Text).ToLocalizationId("ClientFormPreCalculationTitle");
            // The confirm button and the empty view both read Items.IsEmpty. An empty list hides
            // the button and shows the empty view, and a non-empty list does the reverse, so the
            // two never appear together.
            bindingSet.Bind(_bottomActionButton).For(v => v.BindHidden()).To(vm => vm.Items.IsEmpty);
            bindingSet.Bind(_emptyView).For(v => v.BindVisible()).To(vm => vm.Items.IsEmpty);
            bindingSet.Bind(_emptyView).For(v => v.Title).ToLocalizationId("TradeDocumentsUserSalesNotFound");
            // The loader follows IsLoading, independently of the refresh spinner bound above.
            bindingSet.Bind(_loadingView).For(v => v.BindVisible()).To(vm => vm.IsLoading);
        }

        #endregion
    }
}
