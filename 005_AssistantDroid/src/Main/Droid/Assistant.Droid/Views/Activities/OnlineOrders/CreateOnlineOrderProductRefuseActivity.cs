/*
 * Builds the screen for refusing a product in an online order. InitView looks up each widget by
 * resource id, and CreateBindings then wires those fields to the view model, so InitView must run
 * first or the bindings get null views. IsRefusesEditable decides whether the reason chips,
 * comment field, block checkbox and refuse button can be used. Two expansion flags show or hide
 * the comment card and the product quantity section. The recycler view shows the view model's
 * ProductList and picks one of four row layouts by item type.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.ViewModel.OnlineOrders.Preview.Refusing;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Card;
using Google.Android.Material.Chip;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.DroidX.RecyclerView;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Droid.ViewHolders.TradeDocuments;
using Assistant.ViewModel.Cart.CartItem;
using Assistant.ViewModel.Documents.Editing;
using Google.Android.Material.Button;
using Assistant.Droid.ViewHolders.Cart;
using Assistant.Extensions;
using Android.Views;
using Android.Views.InputMethods;

namespace Assistant.Droid.Views.Activities.OnlineOrders;

[Activity(
    Label = "CreateOnlineOrderProductRefuseActivity",
    ScreenOrientation = ScreenOrientation.Portrait,
    WindowSoftInputMode = SoftInput.AdjustResize)]
public class CreateOnlineOrderProductRefuseActivity : AssistantBaseActivity<CreateOnlineOrderProductRefuseViewModel>, TextView.IOnEditorActionListener
{
    private ImageButton? _backImageButton;

    private TextView? _titleTextView;
    private TextView? _reasonTextView;
    private ChipGroup? _reasonsChipGroup;

    private TextView? _commentTitleTextView;
    /// <summary>
    /// Unlike the other view fields this one is non-nullable: InitView asserts the lookup with the
    /// null-forgiving operator, and the stroke colour binding writes to it directly.
    /// </summary>
    private MaterialCardView _commentContainer;
    private EditText? _commentEditText;

    private TextView? _productQuantityTitleTextView;

    private LinearLayout? _noteContainer; 
    private TextView? _noteTextView;
    private MvxRecyclerView? _recyclerView;
    private CheckBox? _blockProductCheckbox;

    private MaterialButton? _refuseButton;
    private View? _loadingViewLayout;
    private TextView? _noteCountTextView;

    /// <summary>
    /// The base activity receives the layout resource that holds every id looked up in InitView.
    /// </summary>
    public CreateOnlineOrderProductRefuseActivity()
        : base(Resource.Layout.activity_create_online_order_product_refuse)
    {

    }

    protected override void InitView()
    {
        // The base runs before the lookups here, so anything it prepares, such as
        // LoadingViewLayoutId, is available below.
        base.InitView();

        _backImageButton = FindViewById<ImageButton>(Resource.Id.back_image_btn);
        _titleTextView = FindViewById<TextView>(Resource.Id.actionbar_title_text_view);

        _reasonTextView = FindViewById<TextView>(Resource.Id.reason_title_textView);
        _reasonsChipGroup = FindViewById<ChipGroup>(Resource.Id.refuse_chipgroup);

        _commentTitleTextView = FindViewById<TextView>(Resource.Id.comment_title_text_view);
        _commentContainer = FindViewById<MaterialCardView>(Resource.Id.comment_input_layout)!;
        _commentEditText = FindViewById<EditText>(Resource.Id.comment_edit_text);

        _productQuantityTitleTextView = FindViewById<TextView>(Resource.Id.product_qty_title_textView);

        _noteContainer = FindViewById<LinearLayout>(Resource.Id.note_container);
        _noteTextView = FindViewById<TextView>(Resource.Id.note_warning_text_view);
        _noteCountTextView = FindViewById<TextView>(Resource.Id.note_count_text_view);

        _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
        _blockProductCheckbox = FindViewById<CheckBox>(Resource.Id.block_product_checkBox);

        _refuseButton = FindViewById<MaterialButton>(Resource.Id.refuse_material_button);
        // The loading overlay's id comes from the base activity rather than this layout's own ids.
        _loadingViewLayout = FindViewById<View>(LoadingViewLayoutId.Value)!;
    }

    /// <summary>
    /// Every editor action is reported as handled by returning true, but only Done closes the
    /// keyboard; other actions are consumed without any effect.
    /// </summary>
    public bool OnEditorAction(TextView? v, ImeAction actionId, KeyEvent? e)
    {
        if (actionId == ImeAction.Done)
            this.CloseKeyboard();
        return true;
    }

    protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<CreateOnlineOrderProductRefuseViewModel>, CreateOnlineOrderProductRefuseViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet.Bind(_backImageButton)
            .For(v => v.BindClick())
            .To(vm => vm.CloseCommand);

        // The title and the refuse button both use the "OnlineOrdersCanceled" text.
        bindingSet.Bind(_titleTextView)
            .ToLocalizationId("OnlineOrdersCanceled");

        bindingSet.Bind(_reasonTextView)
            .ToLocalizationId("OnlineOrderRefuseReason");

        // The chip group is disabled whenever the refusal is no longer editable, so a chosen
        // reason cannot change.
        bindingSet.Bind(_reasonsChipGroup)
            .For(v => v.BindChipGroupEnabled())
            .To(vm => vm.IsRefusesEditable);

        // The chips come from CancelTypes.
        bindingSet.Bind(_reasonsChipGroup)
            .For(v => v.BindChipItems())
            .To(vm => vm.CancelTypes);

        bindingSet.Bind(_commentTitleTextView)
            .ToLocalizationId("OnlineOrderCommentTitle");

        bindingSet.Bind(_commentTitleTextView)
            .For(v => v.BindClick())
            .To(vm => vm.ToggleCommentCommand);

        // The arrow points up while the comment card is expanded and down while it is collapsed.
        // The same pattern is used for the product quantity header.
        bindingSet.Bind(_commentTitleTextView)
            .For(v => v.BindCompoundDrawableStart())
            .To(vm => vm.IsCommentExpanded)
            .WithConversion(value => value ? Resource.Drawable.keyboard_arrow_up : Resource.Drawable.keyboard_arrow_down);

        bindingSet.Bind(_commentContainer)
            .For(v => v.BindVisible())
            .To(vm => vm.IsCommentExpanded);

        // The card's stroke is an ARGB int, so the colour resource is resolved and converted. With
        // IsRefusesEditable false the card uses the separator colour, which makes it look
        // inactive, and with true it uses the primary colour.
        bindingSet.Bind(_commentContainer)
            .For(v => v.StrokeColor)
            .To(vm => vm.IsRefusesEditable)
            .WithConversion(value =>
            {
                if (!value)
                    return Resource.Color.tableview_seperator.GetColor().ToArgb();

                return Resource.Color.colorPrimary.GetColor().ToArgb();
            });

        bindingSet.Bind(_commentEditText)
            .To(vm => vm.Comment);

        // The comment text stays visible when editing is off but cannot be changed.
        bindingSet.Bind(_commentEditText)
            .For(v => v.Enabled)
            .To(vm => vm.IsRefusesEditable);

        bindingSet.Bind(_productQuantityTitleTextView)
            .ToLocalizationId("OnlineOrderRefuseProductQuantityTitle");

        // Tapping the header flips IsProductQuantityExpanded, which shows or hides both the note
        // container and the product list below.
        bindingSet.Bind(_productQuantityTitleTextView)
            .For(v => v.BindClick())
            .To(v => v.ToggleProductQuantityCommand);

        bindingSet.Bind(_productQuantityTitleTextView)
            .For(v => v.BindCompoundDrawableStart())
            .To(vm => vm.IsProductQuantityExpanded)
            .WithConversion(value => value ? Resource.Drawable.keyboard_arrow_up : Resource.Drawable.keyboard_arrow_down);

        bindingSet.Bind(_noteContainer)
            .For(v => v.BindVisible())
            .To(vm => vm.IsProductQuantityExpanded);

        bindingSet.Bind(_noteTextView)
            .ToLocalizationId("OnlineOrderRefusedWarningString");

        bindingSet.Bind(_recyclerView)
            .For(v => v.BindVisible())
            .To(vm => vm.IsProductQuantityExpanded);

        bindingSet.Bind(_blockProductCheckbox)
            .For(v => v.Text)
            .ToLocalizationId("OnlineOrderBlockRest");

        bindingSet.Bind(_blockProductCheckbox)
            .For(v => v.Checked)
            .To(vm => vm.IsRestBlocked);

        // The checkbox keeps its checked state but is locked once the refusal is no longer
        // editable.
        bindingSet.Bind(_blockProductCheckbox)
            .For(v => v.Enabled)
            .To(vm => vm.IsRefusesEditable);

        bindingSet.Bind(_refuseButton)
            .For(v => v.Text)
            .ToLocalizationId("OnlineOrdersCanceled");

        // The refuse button disappears entirely rather than being disabled when refusing is not
        // editable.
        bindingSet.Bind(_refuseButton)
            .For(v => v.BindVisible())
            .To(vm => vm.IsRefusesEditable);

        bindingSet.Bind(_refuseButton)
            .For(v => v.BindClick())
            .To(vm => vm.RefuseCommand);

        // The count text comes straight from the view model's RefusedStringPresentation string.
        bindingSet.Bind(_noteCountTextView)
            .For(v => v.Text)
            .To(vm => vm.RefusedStringPresentation);

        // Each row view model type maps to its own view holder and layout. The first mapping is
        // passed to BindMultiItems together with the binding context, and each BindItem adds
        // another mapping. A ProductList item of a type not listed here has no matching layout.
        bindingSet.Bind(_recyclerView!
                .BindMultiItems<RecyclerViewBindableAdapter, OneQuantityDimensCartItemViewModel, OneQuantityDimensCartViewHolder>(BindingContext, Resource.Layout.item_cart_one_quantity_dimens)
                .BindItem<TwoQuantityDimensCartItemViewModel, TwoQuantityDimensCartViewHolder>(Resource.Layout.item_cart_two_quantity_dimens)
                .BindItem<ThreeQuantityDimensCartItemViewModel, ThreeQuantityDimensCartViewHolder>(Resource.Layout.item_cart_three_quantity_dimens)
                .BindItem<TradeDocumentEditInfoItemViewModel, TradeDocumentEditInfoItemViewHolder>(Resource.Layout.item_trade_document_edit_info))
            .For(v => v.ItemsSource)
            .To(vm => vm.ProductList);
    }
}
