/*
 * Shows a portrait screen for editing a transport document's info, bound to
 * TransportDocumentEditInfoViewModel. InitView looks up the header, list and save button and
 * configures the list. CreateBindings then wires the views to the view model: the list shows its
 * Items with one of two row layouts picked by item type, and the back and save buttons forward to
 * CloseCommand and SaveCommand. CreateBindings reads the fields InitView assigns, so the lookups
 * must happen first.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Adapters;
using Assistant.Droid.Decorators;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.TransportDocuments.Creating;
using Assistant.Droid.ViewHolders.TransportDocuments.Editing;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using Assistant.ViewModel.TransportDocuments.Editing;
using Assistant.ViewModel.TransportDocuments.Editing.Items;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views;

namespace Assistant.Droid.Views.Activities.TransportDocuments.Editing
{
    [Activity(Label = nameof(TransportDocumentEditInfoActivity), ScreenOrientation = ScreenOrientation.Portrait)]
    public class TransportDocumentEditInfoActivity : AssistantBaseActivity<TransportDocumentEditInfoViewModel>
    {
        /// <summary>
        /// View references are filled by InitView and stay null until then. CreateBindings and
        /// SetupRecyclerView read them.
        /// </summary>
        private ImageButton _backButton;
        private TextView _titleTextView;
        private ImageButton _moreButton;
        private MvxRecyclerView _recyclerView;
        private MaterialButton _saveButton;

        public TransportDocumentEditInfoActivity() : base(Resource.Layout.activity_document_edit_info) { }

        protected override void InitView()
        {
            base.InitView();

            _backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _moreButton = FindViewById<ImageButton>(Resource.Id.moreImageButton);
            _moreButton.Visibility = ViewStates.Visible;
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _saveButton = FindViewById<MaterialButton>(Resource.Id.saveButton);
            // Runs after the lookups above because it configures the _recyclerView instance just
            // found.
            SetupRecyclerView();
        }
        

        protected override void CreateBindings(
            MvxFluentBindingDescriptionSet<IMvxAndroidView<TransportDocumentEditInfoViewModel>, TransportDocumentEditInfoViewModel>
                bindingSet)
        {
            base.CreateBindings(bindingSet);
            
            bindingSet.Bind(_titleTextView).To(vm => vm.Title);
            bindingSet.Bind(_backButton).To(vm => vm.CloseCommand);
            // Items of type CustomerAgentSectionViewModel get section_item_customer_agent with
            // CustomerAgentViewHolder. Items of type CategorySectionItemViewModel get
            // section_item_category with CategorySectionViewHolder. The adapter picks each row's
            // layout from the item's type.
            bindingSet.Bind(_recyclerView
                    .BindMultiItems<ExpandableViewsBindableAdapter, CustomerAgentSectionViewModel, CustomerAgentViewHolder>(
                        BindingContext, Resource.Layout.section_item_customer_agent)
                    .BindItem<CategorySectionItemViewModel, CategorySectionViewHolder>(
                        Resource.Layout.section_item_category))
                .For(v => v.ItemsSource).To(vm => vm.Items);
            bindingSet.Bind(_saveButton).To(vm => vm.SaveCommand);
            // The caption comes from the localization key SaveTitle, not from a view model
            // property.
            bindingSet.Bind(_saveButton).For(v => v.Text).ToLocalizationId("SaveTitle");
        }

        private void SetupRecyclerView()
        {
            // The spacing is read from the document_item_margin_8 dimension and passed as the
            // decoration's fourth argument, with the other three set to zero.
            var verticalMargin = Resource.Dimension.document_item_margin_8.GetIntDimen();
            _recyclerView.SetBackgroundColor(Resource.Color.color_light_gray.GetColor());
            var itemAnimator = new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);
            _recyclerView.SetLayoutManager(itemAnimator);
            RecyclerItemDecoration itemDecoration = new RecyclerItemDecoration(0, 0,0 , verticalMargin);
            _recyclerView.AddItemDecoration(itemDecoration);
        }
    }
}
