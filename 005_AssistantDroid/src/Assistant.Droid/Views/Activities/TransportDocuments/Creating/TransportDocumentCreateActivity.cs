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

/// <summary>
/// Portrait only, so rotation never rebuilds this screen and its section list.
/// </summary>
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

    public TransportDocumentCreateActivity() : base(2131492928)
    {
    }
    
    protected override void InitView()
    {
        base.InitView();

        _backButton = FindViewById<ImageButton>(2131296392);
        _titleTextView = FindViewById<TextView>(2131297252);
        _moreButton = FindViewById<ImageButton>(2131296865);
        // Made visible in code, whatever visibility the layout gives it. No command is bound to it
        // in this class.
        _moreButton.Visibility = ViewStates.Visible;
        _recyclerView = FindViewById<MvxRecyclerView>(2131297069);
        _totalPriceTextView = FindViewById<TextView>(2131297265);
        _priceTextView = FindViewById<TextView>(2131297027);
        _totalDiscountTextView = FindViewById<TextView>(2131297263);
        _discountTextView = FindViewById<TextView>(2131296592);
        _saveButton = FindViewById<MaterialButton>(2131297092);

        // Must run after the lookup above, since it configures that recycler view instance.
        SetupRecyclerView();
    }

    protected override void CreateBindings(
        MvxFluentBindingDescriptionSet<IMvxAndroidView<TransportDocumentCreateViewModel>,
            TransportDocumentCreateViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        
        bindingSet.Bind(_titleTextView).ToLocalizationId(nameof(Strings.CreateTransportDocumentTitle));
        bindingSet.Bind(_backButton).To((vm => vm.CloseCommand));
        
        // Items mixes several section types. Each BindItem pairs one item view-model type with its
        // own view holder and layout, so a new section type placed in Items needs its own
        // registration in this chain.
        bindingSet.Bind(_recyclerView
                .BindMultiItems<RecyclerViewBindableAdapter,
                    TransportDocumentCategoryItemViewModel, TransportDocumentCategoryViewHolder>(BindingContext,
                    2131493066)
                .BindItem<DocumentsSelectionSectionViewModel,
                    TransportDocumentsSalesCategoryViewHolder>(2131493085)
                .BindItem<DeliveryDocumentsCarouselItemViewModel,
                    DeliveryDocumentsCarouselViewHolder>(2131493072)
                .BindItem<ServiceDocumentsCarouselItemViewModel, ServicesCarouselViewHolder>(2131493097)
                .BindItem<FilledCustomerCategoryItemViewModel,
                    FilledCustomerCategoryViewHolder>(2131493076)
                .BindItem<FilledDeliveryCategoryItemViewModel,
                    FilledDeliveryCategoryViewHolder>(2131493077)
                .BindItem<FilledPaymentCategoryItemViewModel,
                    FilledPaymentCategoryViewHolder>(2131493078)
                .BindItem<WdcSectionItemViewModel,
                    WdcSectionViewHolder>(2131493100))
            .For(v => v.ItemsSource).To(vm => vm.Items);

        // Labels and amounts are separate views. Labels come from localization, and amounts are
        // strings already formatted by the view model.
        bindingSet.Bind(_totalPriceTextView).ToLocalizationId(nameof(Strings.PriceWithPdv));
        bindingSet.Bind(_priceTextView).To(vm => vm.PriceNdsStringPresentation);
        bindingSet.Bind(_totalDiscountTextView).ToLocalizationId(nameof(Strings.DiscountAmount));
        // Discount label and value both follow HasDiscount, so they show and hide together.
        bindingSet.Bind(_totalDiscountTextView).For(v => v.BindVisible()).To(vm => vm.HasDiscount);
        bindingSet.Bind(_discountTextView).To(vm => vm.DiscountStringPresentation);
        bindingSet.Bind(_discountTextView).For(v => v.BindVisible()).To(vm => vm.HasDiscount);
        
        // Button text follows the view model rather than a fixed string, while a tap always runs
        // ContinueCommand.
        bindingSet.Bind(_saveButton).For(v => v.Text).To(vm => vm.ContinueTitleStringPresentation);
        bindingSet.Bind(_saveButton).To(vm => vm.ContinueCommand);
    }
    /// <summary>
    /// Call once per view: AddItemDecoration appends, so a second call would stack the spacing. One
    /// dimension feeds both the top padding and the decoration, keeping a single spacing value.
    /// </summary>
    private void SetupRecyclerView()
    {
        var verticalPadding = 2131100491.GetIntDimen();
        _recyclerView.SetPadding(0, verticalPadding, 0, 0);

        var layoutManager = new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);
        _recyclerView.SetLayoutManager(layoutManager);
        var itemDecoration = new RecyclerItemDecoration(0, 0, 0, verticalPadding);
        _recyclerView.AddItemDecoration(itemDecoration);
    }
}
