/*
 * Shows the screen for gathering one online-order item by hand. The user can confirm or refuse a
 * quantity, mark the item with the check box, see virtual-store transfers and read a collapsible
 * comment. InitView builds the text span and looks up every view by id into the fields.
 * CreateBindings then wires those fields to view-model properties, commands and localized strings.
 * So InitView, with the InitResources call inside it, must run before CreateBindings, because the
 * bindings read those fields. All state flows through bindings; the activity keeps no logic of its
 * own beyond building one text span.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.ViewHolders.Cart;
using Assistant.Droid.ViewHolders.OnlineOrders.Preview;
using Assistant.Droid.ViewHolders.TradeDocuments;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Cart.CartItem;
using Assistant.ViewModel.Documents.Editing;
using Assistant.ViewModel.OnlineOrders.Preview.Gathering;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;

namespace Assistant.Droid.Views.Activities.OnlineOrders.Details;

[MvxActivityPresentation]
[Activity(
    Theme = "@style/AppTheme",
    ScreenOrientation = ScreenOrientation.Portrait,
    WindowSoftInputMode = SoftInput.AdjustResize)]
public class OnlineOrderGatherManuallyActivity : AssistantBaseActivity<OnlineOrderGatherManuallyViewModel>
{
    /// <summary>
    /// Passes the layout resource to the base activity, which inflates it; the ids looked up in
    /// InitView must exist in that layout.
    /// </summary>
    public OnlineOrderGatherManuallyActivity()
        : base(Resource.Layout.activity_online_order_gather_manually)
    {
    }

    #region Поля

    /// <summary>
    /// Every view field stays null until InitView assigns it from the inflated layout.
    /// </summary>
    private TextView? _placeTitleTextView;
    private TextView? _placeTextView;
    private TextView? _barcodeTextView;
    private CheckBox? _aotCheckBox;
    private ImageButton? _backButton;
    private TextView? _actionTitleTextView;
    private TextView? _warningTextView;
    private Google.Android.Material.Button.MaterialButton? _acceptButton;
    private Google.Android.Material.Button.MaterialButton? _refuseButton;
    private MvvmCross.DroidX.RecyclerView.MvxRecyclerView? _recyclerView;
    private ViewGroup? _virtualStoresContainer;
    private TextView? _virtualStoreTitleTextView;
    private TextView? _virtualStoreSubtitleTextView;
    private MvvmCross.DroidX.RecyclerView.MvxRecyclerView? _virtualStoresRecyclerView;
    private TextView? _virtualStoreQuantityTitleTextView;
    private TextView? _virtualStoreQuantityTextView;
    private TextView? _basisTitleTextView;
    private TextView? _basisTextView;
    /// <summary>
    /// Built once in InitResources and passed as a converter parameter to style the virtual-store
    /// quantity text.
    /// </summary>
    private TextAppearanceSpan? _virtualStoreQuantityTextAppearanceSpan;
    private FrameLayout? _commentViewHolder;

    #endregion

    protected override void InitView()
    {
        base.InitView();

        // Must come before the bindings, because CreateBindings passes this span with a
        // null-forgiving operator; a null span would reach the converter.
        InitResources();

        _placeTitleTextView = FindViewById<TextView>(Resource.Id.textView_place_title);
        _placeTextView = FindViewById<TextView>(Resource.Id.textView_place);
        _barcodeTextView = FindViewById<TextView>(Resource.Id.textView_barcode);
        _aotCheckBox = FindViewById<CheckBox>(Resource.Id.checkBox_aot);
        _backButton = FindViewById<ImageButton>(Resource.Id.imageButton_back);
        _actionTitleTextView = FindViewById<TextView>(Resource.Id.textView_action_title);
        _warningTextView = FindViewById<TextView>(Resource.Id.textView_warning);
        _acceptButton = FindViewById<Google.Android.Material.Button.MaterialButton>(Resource.Id.button_accept);
        _refuseButton = FindViewById<Google.Android.Material.Button.MaterialButton>(Resource.Id.button_refuse);
        _recyclerView = FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.recyclerView);
        _virtualStoresContainer = FindViewById<ViewGroup>(Resource.Id.virtualStoresContainer);
        _virtualStoreTitleTextView = FindViewById<TextView>(Resource.Id.virtualStoreTitleTextView);
        _virtualStoreSubtitleTextView = FindViewById<TextView>(Resource.Id.virtualStoreSubtitleTextView);
        _virtualStoresRecyclerView = FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.virtualStoresRecyclerView);
        _virtualStoreQuantityTitleTextView = FindViewById<TextView>(Resource.Id.virtualStoreQuantityTitleTextView);
        _virtualStoreQuantityTextView = FindViewById<TextView>(Resource.Id.virtualStoreQuantityTextView);
        _basisTitleTextView = FindViewById<TextView>(Resource.Id.basisTitleTextView);
        _basisTextView = FindViewById<TextView>(Resource.Id.basisTextView);
        _commentViewHolder = FindViewById<FrameLayout>(Resource.Id.commentViewHolder);
    }

    protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<OnlineOrderGatherManuallyViewModel>, OnlineOrderGatherManuallyViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        #region Инициализация элементов

        bindingSet.Bind(_backButton).For(v => v.BindClick()).To(vm => vm.CloseCommand);

        bindingSet.Bind(_actionTitleTextView).ToLocalizationId("OnlineOrdersCollectText");

        bindingSet.Bind(_placeTitleTextView).ToLocalizationId("OnlineOrderVStorePlace");

        // The title's hidden state is derived from ReceiverPlace through
        // NullToBoolInvertedConverter rather than from a separate flag, while the place value
        // itself is bound just below.
        bindingSet.Bind(_placeTitleTextView)
            .For(v => v.BindHidden())
            .To(vm => vm.ReceiverPlace)
            .WithConversion<NullToBoolInvertedConverter>();

        bindingSet.Bind(_placeTextView).To(vm => vm.ReceiverPlace);

        bindingSet.Bind(_barcodeTextView).To(vm => vm.Barcode);

        bindingSet.Bind(_aotCheckBox)
            .For(v => v.Text)
            .ToLocalizationId("OnlineOrdersMarkAsAot");

        // Two-way, so ticking the box writes IsAot back to the view model, and changes to IsAot in
        // the view model update the box.
        bindingSet.Bind(_aotCheckBox)
            .For(v => v.Checked)
            .To(vm => vm.IsAot)
            .TwoWay();

        bindingSet.Bind(_warningTextView).To(vm => vm.WarningMessage);

        bindingSet.Bind(_acceptButton)
            .For(v => v.Text)
            .ToLocalizationId("OnlineOrdersConfirmString");

        // Accept and refuse only forward taps to their commands; any quantity checks live in those
        // commands.
        bindingSet.Bind(_acceptButton).For(v => v.BindClick()).To(vm => vm.ConfirmQuantityCommand);

        bindingSet.Bind(_refuseButton)
            .For(v => v.Text)
            .ToLocalizationId("OnlineOrdersCanceled");

        bindingSet.Bind(_refuseButton).For(v => v.BindClick()).To(vm => vm.RefuseCommand);

        // One adapter serves ProductList with four item view-model types, each mapped to its own
        // view holder and item layout. The first type is registered through BindMultiItems
        // together with the binding context, and the other three are added with BindItem.
        bindingSet.Bind(_recyclerView
                .BindMultiItems<RecyclerViewBindableAdapter, OneQuantityDimensCartItemViewModel, OneQuantityDimensCartViewHolder>(
                    BindingContext,
                    Resource.Layout.item_cart_one_quantity_dimens)
                .BindItem<TwoQuantityDimensCartItemViewModel, TwoQuantityDimensCartViewHolder>(Resource.Layout.item_cart_two_quantity_dimens)
                .BindItem<ThreeQuantityDimensCartItemViewModel, ThreeQuantityDimensCartViewHolder>(Resource.Layout.item_cart_three_quantity_dimens)
                .BindItem<TradeDocumentEditInfoItemViewModel, TradeDocumentEditInfoItemViewHolder>(Resource.Layout.item_trade_document_edit_info))
            .For(v => v.ItemsSource)
            .To(vm => vm.ProductList);

        // The whole transfer block, including its list and totals, is shown or hidden as a unit by
        // HasVirtualStores.
        bindingSet.Bind(_virtualStoresContainer).For(v => v.BindVisible()).To(vm => vm.HasVirtualStores);

        bindingSet.Bind(_virtualStoreTitleTextView).ToLocalizationId("OnlineOrdersVStoreTransfer");

        bindingSet.Bind(_virtualStoreSubtitleTextView).ToLocalizationId("OnlineOrdersVStoreFromStore");

        // Unlike the product list, this list has a single item type, so it uses BindItem directly
        // with the binding context.
        bindingSet.Bind(_virtualStoresRecyclerView
                .BindItem<RecyclerViewBindableAdapter, VirtualStoreItemViewModel, VirtualStoreViewHolder>(
                    BindingContext,
                    Resource.Layout.item_virtual_store))
            .For(v => v.ItemsSource)
            .To(vm => vm.VirtualStores);

        bindingSet.Bind(_virtualStoreQuantityTitleTextView)
            .To(vm => vm.TransferToStringPresentation);

        // Binds formatted text rather than plain Text, so the converter can wrap the string with
        // the prepared TextAppearanceSpan.
        bindingSet.Bind(_virtualStoreQuantityTextView)
            .For(v => v.BindTextFormatted())
            .To(vm => vm.TotalVirtualStoreQuantityStringPresentation)
            .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _virtualStoreQuantityTextAppearanceSpan! });

        // Tapping the title toggles expansion on the nested Comment1CViewModel; the arrow icon and
        // the body visibility below both follow its IsExpanded.
        bindingSet.Bind(_basisTitleTextView)
            .For(v => v.BindClick())
            .To(vm => vm.Comment1CViewModel.ToggleExpandedCommand);

        bindingSet.Bind(_basisTitleTextView).ToLocalizationId("OnlineOrder1CCommentTitle");

        // The end compound drawable switches between the up and down arrow drawables as IsExpanded
        // changes.
        bindingSet.Bind(_basisTitleTextView)
            .For(v => v.BindCompoundDrawableEnd())
            .To(vm => vm.Comment1CViewModel.IsExpanded)
            .WithBoolConversion(Resource.Drawable.ic_expand_arrow_up, Resource.Drawable.ic_expand_arrow_down);

        // The comment body is visible only while IsExpanded is set.
        bindingSet.Bind(_basisTextView)
            .For(v => v.BindVisible())
            .To(vm => vm.Comment1CViewModel.IsExpanded);
        bindingSet.Bind(_basisTextView).For(v => v.Text).To(vm => vm.Comment1CViewModel.Basis);

        // Visibility of the whole comment holder comes from the Comment1CViewModel reference
        // itself through NullToBoolConverter.
        bindingSet.Bind(_commentViewHolder)
            .For(v => v.BindVisible())
            .To(vm => vm.Comment1CViewModel)
            .WithConversion<NullToBoolConverter>();

        #endregion
    }

    /// <summary>
    /// Builds the span using the font family string, bold style and a text size taken from a
    /// dimension resource via GetIntDimen. The color and link-color arguments are null, so the span
    /// leaves the text's existing colors unchanged.
    /// </summary>
    private void InitResources()
    {
        _virtualStoreQuantityTextAppearanceSpan = new TextAppearanceSpan(
            "@font/roboto_medium",
            TypefaceStyle.Bold,
            Resource.Dimension.textViewTimer_TextSize_LargeSize.GetIntDimen(),
            null,
            null);
    }
}
