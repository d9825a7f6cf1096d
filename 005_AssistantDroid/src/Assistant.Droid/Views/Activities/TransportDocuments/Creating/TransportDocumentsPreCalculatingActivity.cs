/*
 * Shows a portrait screen that pre-calculates transport documents before they are created: the
 * base constructor receives the layout, InitView looks up the views and sets up the list, and
 * CreateBindings connects them to the view model. CreateBindings reads the fields that InitView
 * assigns, so the lookups must already be done when bindings are created. The list shows three
 * kinds of section items, each with its own view holder and layout. Below it, the total price and
 * up to two delivery price lines are shown, and the back and confirm buttons run the view model's
 * close and continue commands.
 */
using AndroidX.RecyclerView.Widget;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Android.Views;
using Assistant.Droid.Decorators;
using Assistant.Droid.Extensions;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.TransportDocuments.Creating;
using Assistant.Droid.ViewHolders.TransportDocuments.Editing;
using Assistant.ViewModel.TransportDocuments.Creating;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using Assistant.ViewModel.TransportDocuments.Editing.Items;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;

namespace Assistant.Droid.Views.Activities.TransportDocuments.Creating
{
    [Activity(
        Label = "TransportDocumentsPreCalculatingActivity",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class TransportDocumentsPreCalculatingActivity : AssistantBaseActivity<TransportDocumentsPreCalculatingViewModel>
    {
        /// <summary>
        /// These view references stay null until InitView assigns them from the inflated layout.
        /// </summary>
        private ImageButton _backButton;
        private TextView _titleTextView;
        private MvxRecyclerView _recyclerView;
        private TextView _totalPriceTitleTextView;
        private TextView _totalPriceTextView;
        private TextView _deliveryPriceTitleTextView;
        private TextView _deliveryPriceTextView;
        private TextView _liftPriceTitleTextView;
        private TextView _liftPriceTextView;
        private MaterialButton _confirmButton;

        /// <summary>
        /// Passes the screen's layout resource to the base activity; no other construction work is
        /// done here.
        /// </summary>
        public TransportDocumentsPreCalculatingActivity() : base(Resource.Layout.activity_transportdocuments_precalculating)
        {
        }

        protected override void InitView()
        {
            base.InitView();

            // Some resource ids do not match the field names: the total price views use
            // priceTitleTextView and priceTextView, and the first delivery line uses the
            // deliveryTitle and delivery ids.
            _backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _totalPriceTitleTextView = FindViewById<TextView>(Resource.Id.priceTitleTextView);
            _totalPriceTextView = FindViewById<TextView>(Resource.Id.priceTextView);
            _deliveryPriceTitleTextView = FindViewById<TextView>(Resource.Id.deliveryTitleTextView);
            _deliveryPriceTextView = FindViewById<TextView>(Resource.Id.deliveryTextView);
            _liftPriceTitleTextView = FindViewById<TextView>(Resource.Id.liftPriceTitleTextView);
            _liftPriceTextView = FindViewById<TextView>(Resource.Id.liftPriceTextView);
            _confirmButton = FindViewById<MaterialButton>(Resource.Id.confirmButton);

            // This must run after _recyclerView is assigned, because SetupRecyclerView reads its
            // Context.
            SetupRecyclerView();
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<TransportDocumentsPreCalculatingViewModel>, TransportDocumentsPreCalculatingViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The title comes from a localization key rather than from a view model property.
            bindingSet.Bind(_titleTextView).ToLocalizationId("TransportDocumentsPreCalculationTitle");

            bindingSet
                .Bind(_backButton)
                .To(vm => vm.CloseCommand);

            // Each object in Items is matched by its view model type to a view holder and item
            // layout. For example, a CategorySectionItemViewModel is shown with
            // CategorySectionViewHolder in the editing section layout, while the customer agent
            // type registers the adapter.
            bindingSet
                .Bind(_recyclerView
                    .BindMultiItems<RecyclerViewBindableAdapter, CustomerAgentSectionViewModel, CustomerAgentViewHolder>(BindingContext, Resource.Layout.recyclerview_item_transportdocuments_customer_agent)
                    .BindItem<DocumentsSelectionSectionViewModel, DocumentsSelectionViewHolder>(Resource.Layout.recyclerview_item_transportdocuments_documentsselection_section)
                    .BindItem<CategorySectionItemViewModel, CategorySectionViewHolder>(Resource.Layout.recyclerview_item_transportdocuments_editing_section))
                .For(v => v.ItemsSource)
                .To(vm => vm.Items);

            bindingSet
                .Bind(_totalPriceTitleTextView)
                .ToLocalizationId("TransportTotalPriceTitle");

            bindingSet.Bind(_totalPriceTextView)
                .To(vm => vm.TotalPriceStringPresentation);

            bindingSet.Bind(_deliveryPriceTitleTextView)
                .To(vm => vm.FirstDeliveryItemTitle);

            bindingSet.Bind(_deliveryPriceTextView)
                .To(vm => vm.FirstDeliveryItemPrice);

            // Visibility is derived from the title through NullToBoolConverter, so whether the row
            // shows depends on whether FirstDeliveryItemTitle is null.
            bindingSet.Bind(_deliveryPriceTitleTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.FirstDeliveryItemTitle).WithConversion<NullToBoolConverter>();

            // The price's visibility is also keyed to the title, not the price, so the title and
            // price show or hide together.
            bindingSet.Bind(_deliveryPriceTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.FirstDeliveryItemTitle)
                .WithConversion<NullToBoolConverter>();

            bindingSet.Bind(_liftPriceTitleTextView)
                .To(vm => vm.SecondDeliveryItemTitle);

            bindingSet.Bind(_liftPriceTextView)
                .To(vm => vm.SecondDeliveryItemPrice);

            // The second delivery line follows the same pattern: both its views depend on
            // SecondDeliveryItemTitle being null or not.
            bindingSet.Bind(_liftPriceTitleTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.SecondDeliveryItemTitle)
                .WithConversion<NullToBoolConverter>();

            bindingSet.Bind(_liftPriceTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.SecondDeliveryItemTitle)
                .WithConversion<NullToBoolConverter>();

            // The confirm button has two bindings: its Text comes from a localization key, and the
            // default binding below attaches ContinueCommand.
            bindingSet
                .Bind(_confirmButton)
                .For(v => v.Text)
                .ToLocalizationId("TransportDocumentsCreateDocumentActionTitle");

            bindingSet
                .Bind(_confirmButton)
                .To(vm => vm.ContinueCommand);
        }

        private void SetupRecyclerView()
        {
            // Uses the project's own linear layout manager, built from the recycler view's own
            // context.
            var layoutManager = new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);

            _recyclerView.SetLayoutManager(layoutManager);

            // The dimension resource is resolved to an integer size before it is passed to the
            // decoration, where it is the only non-zero spacing argument.
            var itemPadding = Resource.Dimension.ItemPadding.GetIntDimen();
            var recyclerItemDecoration = new RecyclerItemDecoration(0, 0, 0, itemPadding);

            _recyclerView.AddItemDecoration(recyclerItemDecoration);
        }
    }
}
