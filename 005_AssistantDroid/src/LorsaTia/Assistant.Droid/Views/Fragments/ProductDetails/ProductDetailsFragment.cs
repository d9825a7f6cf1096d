/*
 * Android fragment that shows one product's details as a tab inside a host activity and keeps its
 * views in step with ProductDetailsViewModel through MvvmCross bindings. InitView looks up the
 * views, subscribes to clicks, styles text, and sets up the badge and barcode lists and the
 * barcode bottom sheet; CreateBindings then binds those same fields, so it relies on InitView
 * having filled them first. Tapping the barcode text expands a bottom sheet listing all barcodes,
 * and tapping a row runs the copy command. The view model's BarcodeCopiedInteraction reaches the
 * setter, which shows a snackbar. Subscription handles are kept in fields and released in Dispose.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.Decorators;
using Assistant.Droid.Extensions;
using Assistant.Droid.Listeners;
using Assistant.Droid.ViewHolders;
using Assistant.Droid.ViewHolders.ProductDetails;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.ViewModel;
using Assistant.ViewModel.Product.Details;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Bindings;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Converters;
using Google.Android.Material.BottomSheet;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.WeakSubscription;
using MvvmCross.ViewModels;
using Resources = Android.Content.Res.Resources;
using RENRILIO.UI.Platforms.Droid.Extensions;

namespace Assistant.Droid.Views.Fragments.ProductDetails;
using Assistant.Droid.Extensions;
using Assistant.Resources;

/// <summary>
/// Presents this fragment as a cacheable tab in the tabLayout and pager of the activity that hosts
/// ProductDetailsRootViewModel.
/// </summary>
[MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.tabLayout, ViewPagerResourceId = Resource.Id.pager,
    ViewModelType = typeof(ProductDetailsViewModel), ViewType = typeof(ProductDetailsFragment),
    ActivityHostViewModelType = typeof(ProductDetailsRootViewModel), Tag = nameof(ProductDetailsFragment),
    IsCacheableFragment = true, AddFragment = true)]
[Android.Runtime.Register("ProductDetailsFragment")]
public class ProductDetailsFragment : SnackbarContainingFragment<ProductDetailsViewModel>
{
    /// <summary>
    /// Subscription handles are kept so Dispose, or a later interaction assignment, can detach
    /// them.
    /// </summary>
    private IDisposable _onScrollUpImageButtonClickSubscription;
    private IDisposable _barcodeTextViewClickSubscription;
    private IDisposable _barcodeCopiedInteractionSubscription;
    private IDisposable _productImageViewClickSubscription;

    private FFImageLoading.Cross.MvxCachedImageView _productImageView;
    private MvxRecyclerView _badgesRecyclerView;
    private TextView _titleTextView;
    private Android.Webkit.WebView _descriptionWebView;
    private TextView _priceTextView;
    private TextView _oldPriceTextView;
    private TextView _pricePerItemTextView;
    private TextView _vendorCodeTextView;
    private TextView _barcodeTextView;
    private TextView _outOfStockTextView;
    private Button _toCartButton;
    private ScrollView _scrollView;
    private ImageButton _scrollUpImageButton;
    private MvxRecyclerView _barcodesRecycler;
    private BottomSheetBehavior _bottomSheetBehavior;
    private IMvxInteraction _barcodeCopiedInteraction;
    private TextAppearanceSpan _oldPriceTextAppearanceSpan;

    public ProductDetailsFragment() : base(Resource.Layout.fragment_product_details)
    {
    }

    /// <summary>
    /// Points the base class's snackbar at the warning snackbar view from this layout.
    /// </summary>
    protected override int SnackbarLayoutId => Resource.Id.snackbar_view_warning;

    /// <summary>
    /// Filled by the one-way binding in CreateBindings; every new interaction replaces the old
    /// subscription, so only the latest one can raise the snackbar.
    /// </summary>
    public IMvxInteraction BarcodeCopiedInteraction
    {
        get => _barcodeCopiedInteraction;
        set
        {
            // Detaching first keeps a previous interaction from firing the snackbar alongside the
            // new one.
            if (_barcodeCopiedInteractionSubscription is not null)
            {
                DisposeBarcodeCopiedInteractionSubscription();
            }

            _barcodeCopiedInteraction = value;
            // Each Requested event shows the BarcodeCopied message; the event arguments are
            // ignored.
            _barcodeCopiedInteractionSubscription = _barcodeCopiedInteraction
                .WeakSubscribe(nameof(_barcodeCopiedInteraction.Requested), (s, e) => ShowSnackbar(Strings.BarcodeCopied));
        }
    }

    /// <summary>
    /// Every view field used by CreateBindings is assigned here, so bindings created before this
    /// runs would target null views.
    /// </summary>
    protected override void InitView()
    {
        base.InitView();
        
        _productImageView = View.FindViewById<FFImageLoading.Cross.MvxCachedImageView>(Resource.Id.productImage);
        _badgesRecyclerView = View.FindViewById<MvxRecyclerView>(Resource.Id.badgesRecyclerView);
        _titleTextView = View.FindViewById<TextView>(Resource.Id.label);
        _descriptionWebView = View.FindViewById<Android.Webkit.WebView>(Resource.Id.descriptionWebView);
        _priceTextView = View.FindViewById<TextView>(Resource.Id.price);
        _oldPriceTextView = View.FindViewById<TextView>(Resource.Id.oldPrice);
        _pricePerItemTextView = View.FindViewById<TextView>(Resource.Id.pricePerItem);
        _barcodeTextView = View.FindViewById<TextView>(Resource.Id.barcode);
        _vendorCodeTextView = View.FindViewById<TextView>(Resource.Id.vendorCode);
        _toCartButton = View.FindViewById<Button>(Resource.Id.toCartButton);
        _outOfStockTextView = View.FindViewById<TextView>(Resource.Id.outOfStock);

        _scrollView = View.FindViewById<ScrollView>(Resource.Id.scrollView);
        _scrollUpImageButton = View.FindViewById<ImageButton>(Resource.Id.scrollUpImageButton);
        _barcodesRecycler = View.FindViewById<MvxRecyclerView>(Resource.Id.barcodesList);

        // Weak subscriptions are used for the clicks; the handles are disposed in Dispose.
        _onScrollUpImageButtonClickSubscription = _scrollUpImageButton.WeakSubscribe(nameof(_scrollUpImageButton.Click), OnScrollUpImageButtonClick);
        _barcodeTextViewClickSubscription = _barcodeTextView.WeakSubscribe(nameof(_barcodeTextView.Click), OnBarcodeTextViewClick);
        // Assigning PaintFlags replaces the whole flag set: the old price gets only strike-through
        // and the barcode only underline.
        _oldPriceTextView.PaintFlags = PaintFlags.StrikeThruText;
        _barcodeTextView.PaintFlags = PaintFlags.UnderlineText;
        // The listener is handed the scroll-up button so it can react to the scroll position.
        _scrollView.SetOnScrollChangeListener(new ScrollViewOnScrollToTopListener(_scrollUpImageButton));

        // JavaScript is enabled for the HTML description that CreateBindings pushes through
        // BindHtml.
        _descriptionWebView.Settings.JavaScriptEnabled = true;

        // A transparent divider drawable adds spacing between barcode rows without drawing a line.
        var dividerItemDecoration = new DividerItemDecoration(Context, DividerItemDecoration.Vertical)
        {
            Drawable = Resources.GetDrawable(Resource.Drawable.vertical_recycler_space_divider_transparent, null)
        };

        _barcodesRecycler.AddItemDecoration(dividerItemDecoration);

        // InitResources must run before CreateBindings, because the old-price span it creates is
        // passed as a converter parameter; otherwise that list would hold null.
        InitResources();
        InitBadgesRecyclerView();
        InitBarcodesBottomSheetBehaviour();
    }

    /// <summary>
    /// Subscriptions are released only on managed disposal. Nulling them lets a repeated Dispose,
    /// or the setter's null check, pass harmlessly.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _onScrollUpImageButtonClickSubscription?.Dispose();
            _onScrollUpImageButtonClickSubscription = null;
            
            _barcodeTextViewClickSubscription?.Dispose();
            _barcodeTextViewClickSubscription = null;
            
            DisposeBarcodeCopiedInteractionSubscription();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The sheet starts with peek height 0, so this expand is what makes the barcode list visible.
    /// </summary>
    private void OnBarcodeTextViewClick(object sender, System.EventArgs e)
    {
        _bottomSheetBehavior.State = BottomSheetBehavior.StateExpanded;
    }

    protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<ProductDetailsViewModel>, ProductDetailsViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        
        // OneWay: the view model's interaction flows into the setter above, never back.
        bindingSet.Bind(this).For(v => v.BarcodeCopiedInteraction).To(vm => vm.BarcodeCopiedInteraction).OneWay();

        bindingSet.Bind(_productImageView).For(v => v.BindProductImageWithPlaceholder()).To(vm => vm.Entity);

        // BindItem builds the adapter that inflates listview_item_badge rows into
        // BadgeItemViewHolder for each ProductBadges entry.
        bindingSet.Bind(RENRILIO.UI.Platforms.Droid.Extensions.MvxRecyclerViewExtensions.BindItem<RecyclerViewBindableAdapter, BadgeItemViewModel, BadgeItemViewHolder>(_badgesRecyclerView, BindingContext, Resource.Layout.listview_item_badge))
            .For(v => v.ItemsSource)
            .To(vm => vm.ProductBadges);

        bindingSet.Bind(_titleTextView).To(vm => vm.Title);
        bindingSet.Bind(_descriptionWebView).For(v => v.BindHtml()).To(vm => vm.Description);

        // The old price string is turned into a spannable styled by _oldPriceTextAppearanceSpan,
        // on top of the strike-through paint flag.
        bindingSet.Bind(_oldPriceTextView)
            .For(v => v.BindTextFormatted())
            .To(vm => vm.OldPrice)
            .WithConversion(new StringToSpannableStringConverter(), new List<Java.Lang.Object>
            {
                _oldPriceTextAppearanceSpan
            });
        
        bindingSet.Bind(_oldPriceTextView).For(v => v.BindVisible()).To(vm => vm.HasOldPrice);

        bindingSet.Bind(_priceTextView).To(vm => vm.Price);
        // The tuple holds the two colors the converter chooses between based on HasOldPrice; the
        // per-item price uses the same pair so both texts change color together.
        bindingSet.Bind(_priceTextView).For(v => v.BindTextColor()).To(vm => vm.HasOldPrice).WithConversion(
            new BoolToColorConverter(), (Resource.Color.product_price_text.GetColor(), Resource.Color.product_price_text_default.GetColor()));

        bindingSet.Bind(_pricePerItemTextView).To(vm => vm.CurrencyPerQuantityType);
        bindingSet.Bind(_pricePerItemTextView).For(v => v.BindTextColor()).To(vm => vm.HasOldPrice).WithConversion(
            new BoolToColorConverter(), (Resource.Color.product_price_text.GetColor(), Resource.Color.product_price_text_default.GetColor()));
        bindingSet.Bind(_vendorCodeTextView).To(vm => vm.VendorCode);
        bindingSet.Bind(_barcodeTextView).To(vm => vm.Barcode);

        bindingSet.Bind(_toCartButton).To(vm => vm.AddToCartOrCloseCommand);
        bindingSet.Bind(_toCartButton).For(v => v.BindText()).To(vm => vm.AddToCartOrCloseCommandTitle);

        // Although the field is named for out of stock, it shows InStockText and is visible while
        // IsOptionAddToCartAvailable is true.
        bindingSet.Bind(_outOfStockTextView).To(vm => vm.InStockText);
        bindingSet.Bind(_outOfStockTextView).For(v => v.BindVisible()).To(vm => vm.IsOptionAddToCartAvailable);

        // IsInStock switches the text between the danger color and the normal availability color.
        bindingSet.Bind(_outOfStockTextView).For(v => v.BindTextColor()).To(vm => vm.IsInStock)
            .WithConversion(new BoolToColorConverter(),
                (Resource.Color.danger_700.GetColor(), Resource.Color.product_availability_text.GetColor()));

        bindingSet.Bind(RENRILIO.UI.Platforms.Droid.Extensions.MvxRecyclerViewExtensions.BindItem<RecyclerViewBindableAdapter, TextItemViewModel, BarcodeItemViewHolder>(_barcodesRecycler, BindingContext, Resource.Layout.listview_item_barcode))
            .For(v => v.ItemsSource)
            .To(vm => vm.Barcodes);

        // A tapped barcode row is passed to CopyBarcodeCommand, which the view model can answer
        // through BarcodeCopiedInteraction.
        bindingSet.Bind(_barcodesRecycler).For(v => v.ItemClick).To(vm => vm.CopyBarcodeCommand);

        bindingSet.Bind(_productImageView).For(v => v.BindClick()).To(vm => vm.OpenProductPhotoCommand);
    }
    
    /// <summary>
    /// Scrolls smoothly to the top-left, coordinates (0, 0); the null check covers a click arriving
    /// without a scroll view.
    /// </summary>
    private void OnScrollUpImageButtonClick(object sender, System.EventArgs e)
    {
        _scrollView?.SmoothScrollTo(0, 0);
    }

    /// <summary>
    /// With FitToContents off, the half-expanded height comes from HalfExpandedRatio, here 0.99 of
    /// the parent, nearly full height. Peek height 0, set without animation, makes the collapsed
    /// sheet invisible, and Hideable allows it to be dragged away.
    /// </summary>
    private void InitBarcodesBottomSheetBehaviour()
    {
        // The null-forgiving operator assumes the layout contains bottomSheetLayout;
        // BottomSheetBehavior.From needs a view whose layout params carry a bottom sheet behavior.
        var barcodesBottomSheetLinearLayout = View.FindViewById<LinearLayout>(Resource.Id.bottomSheetLayout)!;
        _bottomSheetBehavior = BottomSheetBehavior.From(barcodesBottomSheetLinearLayout);
        _bottomSheetBehavior.Hideable = true;
        _bottomSheetBehavior.FitToContents = false;
        _bottomSheetBehavior.HalfExpandedRatio = 0.99f;
        _bottomSheetBehavior.SetPeekHeight(0, false);
    }

    private void DisposeBarcodeCopiedInteractionSubscription()
    {
        // Nulling the field lets the setter and Dispose both call this safely more than once.
        _barcodeCopiedInteractionSubscription?.Dispose();
        _barcodeCopiedInteractionSubscription = null;
    }

    private void InitResources()
    {
        // The h5_1 dimension is read as an integer pixel size for the span's text size.
        var titlesTextSizeDimen = Resource.Dimension.h5_1.GetIntDimen();
        
        // The span uses the roboto font, normal style, the h5_1 size and a single
        // product_price_shadow color wrapped by ColorStateList.ValueOf; no link color is given.
        _oldPriceTextAppearanceSpan = new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal, titlesTextSizeDimen, Android.Content.Res.ColorStateList.ValueOf(Resource.Color.product_price_shadow.GetColor()), null);
    }

    private void InitBadgesRecyclerView()
    {
        // A vertical, non-reversed layout lists badges top to bottom.
        var layoutManager = new MvxGuardedLinearLayoutManager(_badgesRecyclerView.Context)
        {
            Orientation = LinearLayoutManager.Vertical,
            ReverseLayout = false
        };
        
        // HasFixedSize tells RecyclerView that adapter changes do not change its own size, which
        // skips a relayout of the list itself.
        _badgesRecyclerView.HasFixedSize = true;
        _badgesRecyclerView.SetLayoutManager(layoutManager);

        var middleMargin = Resource.Dimension.catalog_space_x3.GetIntDimen();
        // Only the last spacing value is set, to catalog_space_x3; the other three are zero.
        var itemDecorator = new RecyclerItemDecoration(0, 0, 0, middleMargin);
        _badgesRecyclerView.AddItemDecoration(itemDecorator);
    }
}
