/*
 * Shows a client's barcode and a list of info rows inside the client info tab layout. InitView
 * finds the barcode image, the list and the loader in fragment_client_info, then adds spacing to
 * the list. CreateBindings renders the view model's Barcode string as a bitmap through a
 * converter. It also fills the list from InfoCollection and shows the loader while IsLoading is
 * true.
 */
using Acr.UserDialogs;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Decorators;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.ViewModel.Crm.ClientForm;
using Assistant.ViewModel.Crm.ClientForm.Preview;
using RENRILIO.UI.Platforms.Droid.Extensions;
using FFImageLoading.Cross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Assistant.Droid.Views.Fragments.Crm.ClientInfo
{
    [MvxTabLayoutPresentation(
    ActivityHostViewModelType = typeof(ClientInfoRootViewModel),
    ViewModelType = typeof(ClientInfoViewModel),
    ViewType = typeof(ClientInfoFragment),
    TabLayoutResourceId = Resource.Id.tabLayout,
    ViewPagerResourceId = Resource.Id.pager,
    IsCacheableFragment = true,
    AddFragment = true,
    Tag = nameof(ClientInfoFragment)
)]
    [Android.Runtime.Register(nameof(ClientInfoFragment))]
    public class ClientInfoFragment : AssistantBaseFragment<ClientInfoViewModel>
    {
        #region Fields

        /// <summary>
        /// Assigned by id in InitView. InitRecyclerView needs _recyclerView to be set already.
        /// </summary>
        MvxCachedImageView _barcodeImageView;
        MvxRecyclerView _recyclerView;
        View _loadingView;

        #endregion


        #region Constructors

        public ClientInfoFragment() : base(Resource.Layout.fragment_client_info)
        {

        }

        #endregion

        #region Methods

        protected override void InitView()
        {
            base.InitView();
            _barcodeImageView = View.FindViewById<MvxCachedImageView>(Resource.Id.barcode_imageview);
            _recyclerView = View.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _loadingView = View.FindViewById(Resource.Id.indeterminateLoader);
            // Runs after the lookups because InitRecyclerView reads _recyclerView.
            InitRecyclerView();
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<global::MvvmCross.Platforms.Android.Views.IMvxFragmentView<ClientInfoViewModel>, ClientInfoViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            // StringToBarcodeBitmapConverter turns the Barcode string into a bitmap and receives
            // 700 as its converter parameter.
            bindingSet.Bind(_barcodeImageView).For(v => v.BindBitmap()).To(vm => vm.Barcode).WithConversion<Converters.StringToBarcodeBitmapConverter>(700);
            // Rows use the same item_info_page layout as the client form list, here with an
            // InfoItemViewHolder for each InfoItemViewModel.
            bindingSet.Bind(_recyclerView.BindItem<RENRILIO.UI.Platforms.Droid.Adapters.RecyclerViewBindableAdapter, ViewModel.Items.InfoItemViewModel, ViewHolders.InfoItemViewHolder>(BindingContext, Resource.Layout.item_info_page)).For(v => v.ItemsSource).To(vm => vm.InfoCollection);
            bindingSet.Bind(_loadingView).For(v => v.BindVisible()).To(vm => vm.IsLoading);
        }

        private void InitRecyclerView()
        {
             // The spacing comes from the client_info_adapter_item_height dimension resource, read
             // as an int. It is passed as the third of the decoration's four constructor values,
             // and the other three are zero.
             var itemHeight = Resource.Dimension.client_info_adapter_item_height.GetIntDimen();
            RecyclerItemDecoration recyclerItemDecoration = new RecyclerItemDecoration(0, 0, itemHeight, 0);
            _recyclerView.AddItemDecoration(recyclerItemDecoration);
        }

        #endregion
    }
}
