/*
 * Builds the screen for creating a transport document: a scrolling list of mixed sections above a
 * footer with price, discount and a continue button. InitView finds the views, shows the more
 * button and sets up the list's padding, layout manager and spacing. CreateBindings then attaches
 * the views to TransportDocumentCreateViewModel. Every section comes from the single Items
 * collection, and each item view model type is drawn by its own view holder and layout. The footer
 * texts, the discount visibility and the button caption and command all follow view model
 * properties, so the activity keeps no state beyond its view references.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Extensions;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.Decorators;
using Assistant.Droid.ViewHolders.TransportDocuments.Creating;
using Assistant.Droid.ViewHolders.TransportDocuments.Creating.FilledSections;
using Assistant.Droid.ViewHolders.TransportDocuments.Details;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using Assistant.ViewModel.TransportDocuments.Creating.Items.FilledSections;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using RENRILIO.UI.Platforms.Droid;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using Assistant.Resources;

namespace Assistant.Droid.Views.Activities.TransportDocuments.Creating;

[Activity(Label = "TransportDocumentCreateActivity", ScreenOrientation = ScreenOrientation.Portrait)]
public class TransportDocumentCreateActivity : AssistantBaseActivity<TransportDocumentCreateViewModel>
{
    private ImageButton _backButton;
    private TextView _titleTextView;
    private ImageButton _moreButton;
    private MvxRecyclerView _recyclerView;
    private TextView _totalPriceTextView;
    private TextView _priceTextView;
    private TextView _totalDiscountTextView;
    private TextView _discountTextView;
    private MaterialButton _saveButton;

    public TransportDocumentCreateActivity() : base(Resource.Layout.activity_transport_document_create)
    {
    }
    
    protected override void InitView()
    {
        base.InitView();

        _backButton = FindViewById<ImageButton>(Resource.Id.backButton);
        _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
        _moreButton = FindViewById<ImageButton>(Resource.Id.moreButton);
        // The more button is made visible in code, whatever its state in the layout.
        _moreButton.Visibility = ViewStates.Visible;
        _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
        _totalPriceTextView = FindViewById<TextView>(Resource.Id.totalPriceTextView);
        _priceTextView = FindViewById<TextView>(Resource.Id.priceTextView);
        _totalDiscountTextView = FindViewById<TextView>(Resource.Id.totalDiscountTextView);
        _discountTextView = FindViewById<TextView>(Resource.Id.discountTextView);
        _saveButton = FindViewById<MaterialButton>(Resource.Id.saveButton);

        // Must run after the list is looked up, because SetupRecyclerView uses _recyclerView.
        SetupRecyclerView();
    }

    protected override void CreateBindings(
        MvxFluentBindingDescriptionSet<IMvxAndroidView<TransportDocumentCreateViewModel>,
            TransportDocumentCreateViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        
        // Using nameof ties the localization key to the Strings property, so renaming that
        // property breaks the build instead of leaving a stale key.
        bindingSet.Bind(_titleTextView).ToLocalizationId(nameof(Strings.CreateTransportDocumentTitle));
        bindingSet.Bind(_backButton).To((vm => vm.CloseCommand));
        
        // BindMultiItems registers the first item type with the binding context. Each chained
        // BindItem adds another view model type with its view holder and layout, so Items can mix
        // category, selection, carousel, filled-section and WDC entries in one list.
        bindingSet.Bind(_recyclerView
                .BindMultiItems<RecyclerViewBindableAdapter,
                    TransportDocumentCategoryItemViewModel, TransportDocumentCategoryViewHolder>(BindingContext,
                    Resource.Layout.transport_document_category_item)
                .BindItem<DocumentsSelectionSectionViewModel,
                    TransportDocumentsSalesCategoryViewHolder>(Resource.Layout.transport_document_sales_category_item)
                .BindItem<DeliveryDocumentsCarouselItemViewModel,
                    DeliveryDocumentsCarouselViewHolder>(Resource.Layout.item_delivery_documents_carousel)
                .BindItem<ServiceDocumentsCarouselItemViewModel, ServicesCarouselViewHolder>(Resource.Layout.item_services_carousel)
                .BindItem<FilledCustomerCategoryItemViewModel,
                    FilledCustomerCategoryViewHolder>(Resource.Layout.transport_document_filled_customer_category)
                .BindItem<FilledDeliveryCategoryItemViewModel,
                    FilledDeliveryCategoryViewHolder>(Resource.Layout.transport_document_filled_delivery_category)
                .BindItem<FilledPaymentCategoryItemViewModel,
                    FilledPaymentCategoryViewHolder>(Resource.Layout.transport_document_filled_payment_category)
                .BindItem<WdcSectionItemViewModel,
                    WdcSectionViewHolder>(Resource.Layout.section_item_wdc))
            .For(v => v.ItemsSource).To(vm => vm.Items);

        bindingSet.Bind(_totalPriceTextView).ToLocalizationId(nameof(Strings.PriceWithPdv));
        bindingSet.Bind(_priceTextView).To(vm => vm.PriceNdsStringPresentation);
        bindingSet.Bind(_totalDiscountTextView).ToLocalizationId(nameof(Strings.DiscountAmount));
        // The label and the value share the HasDiscount binding, so they hide and show together.
        // MvvmCross visibility binding maps false to Gone, which also collapses their space.
        bindingSet.Bind(_totalDiscountTextView).For(v => v.BindVisible()).To(vm => vm.HasDiscount);
        bindingSet.Bind(_discountTextView).To(vm => vm.DiscountStringPresentation);
        bindingSet.Bind(_discountTextView).For(v => v.BindVisible()).To(vm => vm.HasDiscount);
        
        // Unlike the fixed localized titles, this caption comes from a view model property, so it
        // can change with the view model's state.
        bindingSet.Bind(_saveButton).For(v => v.Text).To(vm => vm.ContinueTitleStringPresentation);
        bindingSet.Bind(_saveButton).To(vm => vm.ContinueCommand);
    }
    private void SetupRecyclerView()
    {
        // One dimension serves both as the list's top padding and as the fourth argument of the
        // item decoration.
        var verticalPadding = Resource.Dimension.list_vertical_padding.GetIntDimen();
        _recyclerView.SetPadding(0, verticalPadding, 0, 0);

        var layoutManager = new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);
        _recyclerView.SetLayoutManager(layoutManager);
        var itemDecoration = new RecyclerItemDecoration(0, 0, 0, verticalPadding);
        _recyclerView.AddItemDecoration(itemDecoration);
    }
}
