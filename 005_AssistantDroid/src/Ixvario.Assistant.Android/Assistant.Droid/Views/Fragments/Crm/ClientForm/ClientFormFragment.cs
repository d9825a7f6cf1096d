/*
 * Shows one client's form, read-only, inside the client info tab layout. InitView looks up the
 * toolbar buttons, title, header control, list and bottom button in the fragment_client_form
 * layout. CreateBindings then ties them to ClientFormViewModel. The fixed client fields go into
 * labelled rows of the header control, and further fields go into the list through FormFields. The
 * buttons run the close, create and edit commands. CreateBindings reads the references that
 * InitView assigns, so InitView has to have run first.
 */
using Acr.UserDialogs;
using Android.OS;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Views.Controls;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Crm.ClientForm;
using Assistant.ViewModel.Crm.ClientForm.Preview;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Google.Android.Material.Button;
using RENRILIO.UI.Platforms.Droid.Extensions;

namespace Assistant.Droid.Views.Fragments.Crm.ClientForm
{
    /// <summary>
    /// Places the fragment as a tab in the tab layout and view pager of the activity that hosts
    /// ClientInfoRootViewModel, and shows it for ClientFormViewModel. The fragment is marked
    /// cacheable and added rather than replaced.
    /// </summary>
    [MvxTabLayoutPresentation(
     ActivityHostViewModelType = typeof(ClientInfoRootViewModel),
     ViewModelType = typeof(ClientFormViewModel),
     ViewType = typeof(ClientFormFragment),
     TabLayoutResourceId = Resource.Id.tabLayout,
     ViewPagerResourceId = Resource.Id.pager,
     IsCacheableFragment = true,
     AddFragment = true,
     Tag = nameof(ClientFormFragment)
 )]
    [Android.Runtime.Register(nameof(ClientFormFragment))]
    public class ClientFormFragment : AssistantBaseFragment<ClientFormViewModel>
    {
        #region Fields

        /// <summary>
        /// View references that InitView fills by id. A missing id leaves the matching field null,
        /// and CreateBindings dereferences the header control's rows directly.
        /// </summary>
        private ImageButton _backButton;
        private TextView _titleTextView;
        private ImageButton _actionImageButton;
        private ClientFormHeaderControl _clientFormHeader;
        private MvxRecyclerView _recyclerView;
        private MaterialButton _bottomActionButton;

        #endregion

        #region Constructors


        /// <summary>
        /// Hands the fragment_client_form layout to the base class. Every id looked up in InitView
        /// has to exist in that layout.
        /// </summary>
        public ClientFormFragment() : base(Resource.Layout.fragment_client_form)
        {

        }

        #endregion

        #region Methods

        protected override void InitView()
        {
            base.InitView();
            _backButton = View.FindViewById<ImageButton>(Resource.Id.backButton);
            _titleTextView = View.FindViewById<TextView>(Resource.Id.titleTextView);
            _actionImageButton = View.FindViewById<ImageButton>(Resource.Id.actionImageButton);
            _clientFormHeader = View.FindViewById<ClientFormHeaderControl>(Resource.Id.clientFormHeaderControl);
            _recyclerView = View.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            // The bottom button carries the doneActionButton id, but below it is bound to the edit
            // command.
            _bottomActionButton = View.FindViewById<MaterialButton>(Resource.Id.doneActionButton);
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<global::MvvmCross.Platforms.Android.Views.IMvxFragmentView<ClientFormViewModel>, ClientFormViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // With no For target, the button's default binding, its click, runs CloseCommand.
            bindingSet.Bind(_backButton).To(vm => vm.CloseCommand);
            bindingSet.Bind(_titleTextView).ToLocalizationId("ClientFormTitle");
            // Click and visibility are bound separately. The add button runs
            // StartCreatingNewClientFormCommand and is shown only while CanAdd is true.
            bindingSet.Bind(_actionImageButton).For(v => v.BindClick()).To(vm => vm.StartCreatingNewClientFormCommand);
            bindingSet.Bind(_actionImageButton).For(v => v.BindVisible()).To(vm => vm.CanAdd);
            bindingSet.Bind(_bottomActionButton).To(vm => vm.StartEditingClientFormCommand);
            bindingSet.Bind(_bottomActionButton).For(v => v.Text).ToLocalizationId("ContextActionEditDocumentTitle");
            // Each FormFields entry is a ClientFormReadFieldItemViewModel shown through
            // ClientFormReadFieldViewHolder and inflated from item_info_page, the same row layout
            // the client info list uses.
            bindingSet.Bind(_recyclerView.BindItem<RENRILIO.UI.Platforms.Droid.Adapters.RecyclerViewBindableAdapter, ViewModel.Crm.ClientForm.Items.ClientFormReadFieldItemViewModel, ViewHolders.Crm.ClientForm.ClientFormReadFieldViewHolder>(BindingContext, Resource.Layout.item_info_page)).For(v => v.ItemsSource).To(vm => vm.FormFields);


            // Each header row gets a localized title and a value bound to one view-model property.
            // Adding or changing a row means keeping both lines of its pair in step.
            bindingSet.Bind(_clientFormHeader.NameField.TitleTextView).ToLocalizationId("DocumentClientName");
            bindingSet.Bind(_clientFormHeader.NameField.ValueTextView).To(vm => vm.FullName);

            bindingSet.Bind(_clientFormHeader.PhoneField.TitleTextView).ToLocalizationId("DocumentClientPhone");
            bindingSet.Bind(_clientFormHeader.PhoneField.ValueTextView).To(vm => vm.Phone);

            bindingSet.Bind(_clientFormHeader.BirthDateField.TitleTextView).ToLocalizationId("DocumentClientBirthDate");
            bindingSet.Bind(_clientFormHeader.BirthDateField.ValueTextView).To(vm => vm.BirthDate);

            bindingSet.Bind(_clientFormHeader.EmailField.TitleTextView).ToLocalizationId("DocumentClientEmail");
            bindingSet.Bind(_clientFormHeader.EmailField.ValueTextView).To(vm => vm.Email);

            bindingSet.Bind(_clientFormHeader.GenderField.TitleTextView).ToLocalizationId("DocumentClientGender");
            bindingSet.Bind(_clientFormHeader.GenderField.ValueTextView).To(vm => vm.Gender);

            bindingSet.Bind(_clientFormHeader.HasCarField.TitleTextView).ToLocalizationId("DocumentClientHasCar");
            bindingSet.Bind(_clientFormHeader.HasCarField.ValueTextView).To(vm => vm.HasCar);

            bindingSet.Bind(_clientFormHeader.HasChildrenField.TitleTextView).ToLocalizationId("DocumentClientHasChildren");
            bindingSet.Bind(_clientFormHeader.HasChildrenField.ValueTextView).To(vm => vm.HasChildren);

            bindingSet.Bind(_clientFormHeader.ExpertField.TitleTextView).ToLocalizationId("DocumentClientExpertName");
            bindingSet.Bind(_clientFormHeader.ExpertField.ValueTextView).To(vm => vm.Expert);
            // The expert row is the only header row with bound visibility. It follows HasExpert,
            // so it shows only while that flag is true.
            bindingSet.Bind(_clientFormHeader.ExpertField).For(v => v.BindVisible()).To(vm => vm.HasExpert);

        }

        #endregion
    }
}
