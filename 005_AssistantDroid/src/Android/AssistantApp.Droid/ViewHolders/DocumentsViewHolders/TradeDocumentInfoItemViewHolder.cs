/*
 * Binds one trade document's info card in a list to a TradeDocumentInfoItemViewModel. InitView
 * looks up this card's extra child views by resource id. CreateBindingSet then uses MvvmCross
 * fluent bindings to connect those views, and the status, barcode, date, author and client views
 * inherited from the base, to the view model's properties and commands. The bindings target the
 * fields InitView assigns, so those lookups have to happen before the binding set is built. Three
 * flags decide what shows: IsKzkDocument toggles the shipment, first-payment and store rows,
 * IsInvoiceDocument swaps the client section for the invoice section, and buyer-profile
 * availability and phone presence control the action buttons.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Assistant.Converters;
using Assistant.Droid.Converters;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.Preview;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using FFImageLoading.Cross;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;

namespace Assistant.Droid.ViewHolders.TradeDocuments;

/// <summary>
/// Item holder for the trade-document variant. It adds KZK-only rows, an invoice block and client
/// action buttons to the shared document card handled by the generic base.
/// </summary>
public class TradeDocumentInfoItemViewHolder : DocumentInfoItemViewHolderBase<TradeDocumentInfoItemViewModel>
{
    /// <summary>
    /// Each optional row is a placeholder label, a value view and a separator, and all three are
    /// bound to the same visibility flag.
    /// </summary>
    private TextView _shipmentDatePlaceholderTextView;
    private TextView _shipmentDateTextView;
    private View _shipmentDateSeparatorView;

    private TextView _firstPaymentPlaceholderTextView;
    private TextView _firstPaymentTextView;
    private View _firstPaymentSeparatorView;

    private TextView _storePlaceholderTextView;
    private TextView _storeTextView;
    private View _storeSeparatorView;

    /// <summary>
    /// Header label for the goods list; it only receives localized text.
    /// </summary>
    private TextView _goodsListTextView;

    /// <summary>
    /// Container for the organisation fields, shown only for invoice documents.
    /// </summary>
    private LinearLayout _invoiceFieldsLinearLayout;
    private TextView _agentTitlePlaceholderTextView;
    private TextView _agentTitleTextView;
    private TextView _edrpouPlaceholderTextView;
    private TextView _edrpouTextView;
    private TextView _phoneNumber1PlaceholderTextView;
    private TextView _phoneNumber1TextView;
    private TextView _phoneNumber2PlaceholderTextView;
    private TextView _phoneNumber2TextView;
    private TextView _innPlaceholderTextView;
    private TextView _innTextView;

    /// <summary>
    /// Container for the client fields and action buttons, hidden for invoice documents.
    /// </summary>
    private LinearLayout _clientInfoFieldsLinearLayout;
    private ImageButton _profileImageButton;
    private ImageButton _copyImageButton;
    private ImageButton _callImageButton;
    private View _profileSeparator;
    private View _copySeparator;

    /// <summary>
    /// Runtime constructor that the Android binding layer uses to wrap an existing Java peer from
    /// its JNI handle.
    /// </summary>
    public TradeDocumentInfoItemViewHolder(IntPtr handle, JniHandleOwnership ownership) :
        base(handle, ownership)
    {
    }

    /// <summary>
    /// Normal construction path, taking the inflated item view and the MvvmCross binding context
    /// that the bindings below use.
    /// </summary>
    public TradeDocumentInfoItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
    {
    }

    protected override void InitView(View itemView)
    {
        // Lets the base class do its own view setup before this class adds its lookups.
        base.InitView(itemView);

        // Every id looked up here must exist in the layout inflated for this holder, because
        // CreateBindingSet binds each resulting field.
        _shipmentDatePlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.shipment_date_placeholder_text_view);
        _shipmentDateTextView = itemView.FindViewById<TextView>(Resource.Id.shipment_date_text_view);
        _shipmentDateSeparatorView = itemView.FindViewById<View>(Resource.Id.shipment_date_separator);

        _firstPaymentPlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.first_payment_placeholder_text_view);
        _firstPaymentTextView = itemView.FindViewById<TextView>(Resource.Id.first_payment_text_view);
        _firstPaymentSeparatorView = itemView.FindViewById<View>(Resource.Id.first_payment_separator);

        _storePlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.store_placeholder_text_view);
        _storeTextView = itemView.FindViewById<TextView>(Resource.Id.store_text_view);
        _storeSeparatorView = itemView.FindViewById<View>(Resource.Id.store_separator);

        _goodsListTextView = itemView.FindViewById<TextView>(Resource.Id.goods_list_text_view);

        // Looked up before the invoice block because the two sections are switched against each
        // other by one flag.
        _clientInfoFieldsLinearLayout = itemView.FindViewById<LinearLayout>(Resource.Id.client_info_fields_linear_layout);

        _invoiceFieldsLinearLayout = itemView.FindViewById<LinearLayout>(Resource.Id.invoice_fields_linear_layout);
        _agentTitlePlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.agent_title_placeholder_text_view);
        _agentTitleTextView = itemView.FindViewById<TextView>(Resource.Id.agent_title_text_view);

        _edrpouPlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.edrpou_placeholder_text_view);
        _edrpouTextView = itemView.FindViewById<TextView>(Resource.Id.edrpou_text_view);

        _phoneNumber1PlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.phone_number_1_placeholder_text_view);
        _phoneNumber1TextView = itemView.FindViewById<TextView>(Resource.Id.phone_number_1_text_view);

        _phoneNumber2PlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.phone_number_2_placeholder_text_view);
        _phoneNumber2TextView = itemView.FindViewById<TextView>(Resource.Id.phone_number_2_text_view);

        _innPlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.inn_placeholder_text_view);
        _innTextView = itemView.FindViewById<TextView>(Resource.Id.inn_text_view);

        _profileImageButton = itemView.FindViewById<ImageButton>(Resource.Id.profile_image_button);
        _copyImageButton = itemView.FindViewById<ImageButton>(Resource.Id.copy_image_button);
        _callImageButton = itemView.FindViewById<ImageButton>(Resource.Id.call_image_button);

        _profileSeparator = itemView.FindViewById<View>(Resource.Id.profile_separator);
        _copySeparator = itemView.FindViewById<View>(Resource.Id.copy_separator);
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TradeDocumentInfoItemViewModel>, TradeDocumentInfoItemViewModel> bindingSet)
    {
        // Two bindings feed from the same CompositeStatus: this one picks the background colour,
        // and the next one picks the displayed text.
        bindingSet.Bind(DocumentPaymentStatusTextView)
            .For(v => v.BindBackgroundColor())
            .To(vm => vm.DocumentState.CompositeStateEntity.CompositeStatus)
            .WithConversion<EnumToColorConverter>();

        bindingSet.Bind(DocumentPaymentStatusTextView)
            .To(vm => vm.DocumentState.CompositeStateEntity.CompositeStatus)
            .WithConversion<EnumToStringPresentationConverter>();

        // The barcode string is turned into a bitmap by a converter, with 300 passed as the
        // converter parameter.
        bindingSet.Bind(BarcodeImageView)
            .For(v => v.BindBitmap())
            .To(vm => vm.Barcode)
            .WithConversion<StringToBarcodeBitmapConverter>(300);

        // Tapping anywhere in the barcode container runs ShowBarcodeCommand, not just tapping the
        // image.
        bindingSet.Bind(BarcodeContainerLayout)
            .For(v => v.BindClick())
            .To(vm => vm.ShowBarcodeCommand);

        // ToLocalizationId sets the label from the localized text stored under the given key.
        bindingSet.Bind(DatePlaceholderTextView).ToLocalizationId("CreationDateAndTime");

        // CreatedAt is shown as formatted text. TimeTextAppearanceSpanSpan is wrapped in a Java
        // object array because the converter takes its parameter as Java objects.
        bindingSet.Bind(DateTextView)
            .For(v => v.BindTextFormatted())
            .To(vm => vm.CreatedAt)
            .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[]
            {
                TimeTextAppearanceSpanSpan
            });

        bindingSet.Bind(AuthorPlaceholderTextView).ToLocalizationId("DocumentCreatorName");
        bindingSet.Bind(AuthorTextView).To(vm => vm.AuthorName);

        bindingSet.Bind(ClientPlaceholderTextView).ToLocalizationId("DocumentClientName");
        bindingSet.Bind(ClientNameTextView).To(vm => vm.ClientName);

        bindingSet.Bind(ClientPhonePlaceholderTextView).ToLocalizationId("DocumentClientPhone");
        bindingSet.Bind(ClientPhoneTextView).To(vm => vm.ClientPhone);
        // The phone text is clickable and reuses the profile button's command, but unlike that
        // button it is not gated by IsBuyerProfileAvailable.
        bindingSet.Bind(ClientPhoneTextView)
            .For(v => v.BindClick())
            .To(vm => vm.NavigateToSearchBuyerProfileCommand);

        // The shipment row appears only when IsKzkDocument is true. Each of its three views is
        // bound separately, so all three must share the flag or a stray separator is left behind.
        bindingSet.Bind(_shipmentDatePlaceholderTextView).For(v => v.BindVisible()).To(vm => vm.IsKzkDocument);
        bindingSet.Bind(_shipmentDateTextView).For(v => v.BindVisible()).To(vm => vm.IsKzkDocument);
        bindingSet.Bind(_shipmentDateSeparatorView).For(v => v.BindVisible()).To(vm => vm.IsKzkDocument);

        bindingSet.Bind(_shipmentDatePlaceholderTextView).ToLocalizationId("ShippingDate");
        // ShipmentDate is nullable and is formatted as two-digit day, two-digit month and
        // four-digit year separated by dots.
        bindingSet.Bind(_shipmentDateTextView)
            .To(vm => vm.ShipmentDate)
            .WithConversion<NullableDateTimeOffsetToStringConverter>("dd.MM.yyyy");

        bindingSet.Bind(_firstPaymentPlaceholderTextView).For(v => v.BindVisible()).To(vm => vm.IsKzkDocument);
        bindingSet.Bind(_firstPaymentTextView).For(v => v.BindVisible()).To(vm => vm.IsKzkDocument);
        bindingSet.Bind(_firstPaymentSeparatorView).For(v => v.BindVisible()).To(vm => vm.IsKzkDocument);

        bindingSet.Bind(_firstPaymentPlaceholderTextView).ToLocalizationId("FirstPayment");
        // FirstPayment is bound as-is, with no converter or formatting.
        bindingSet.Bind(_firstPaymentTextView).To(vm => vm.FirstPayment);

        // The store row follows the same IsKzkDocument rule and shows the selected market store's
        // name.
        bindingSet.Bind(_storeSeparatorView).For(v => v.BindVisible()).To(vm => vm.IsKzkDocument);
        bindingSet.Bind(_storePlaceholderTextView).For(v => v.BindVisible()).To(vm => vm.IsKzkDocument);
        bindingSet.Bind(_storePlaceholderTextView).ToLocalizationId("MarketStoreTitle");
        bindingSet.Bind(_storeTextView).For(v => v.BindVisible()).To(vm => vm.IsKzkDocument);
        bindingSet.Bind(_storeTextView).To(vm => vm.SelectedMarketStoreName);

        bindingSet.Bind(ClientVygodaCardPlaceholderTextView).ToLocalizationId("VygodaCard");
        bindingSet.Bind(ClientVygodaCardTextView).To(vm => vm.VygodaCard);

        bindingSet.Bind(_goodsListTextView).ToLocalizationId("GoodsList");

        // The same flag drives BindHidden here and BindVisible on the next line. When
        // IsInvoiceDocument is true the invoice block shows and the client block hides; when it is
        // false the reverse happens.
        bindingSet.Bind(_clientInfoFieldsLinearLayout).For(v => v.BindHidden()).To(vm => vm.IsInvoiceDocument);
        bindingSet.Bind(_invoiceFieldsLinearLayout).For(v => v.BindVisible()).To(vm => vm.IsInvoiceDocument);

        // The invoice block binds organisation title, Edrpou, two phone numbers and Inn, each
        // value paired with a localized label.
        bindingSet.Bind(_agentTitleTextView).To(vm => vm.AgentTitle);
        bindingSet.Bind(_agentTitlePlaceholderTextView).ToLocalizationId("OrganisationTitle");

        bindingSet.Bind(_edrpouTextView).To(vm => vm.Edrpou);
        bindingSet.Bind(_edrpouPlaceholderTextView).ToLocalizationId("EdrpouTitle");

        bindingSet.Bind(_phoneNumber1TextView).To(vm => vm.PhoneNumber1);
        bindingSet.Bind(_phoneNumber1PlaceholderTextView).ToLocalizationId("PhoneNumber1");

        bindingSet.Bind(_phoneNumber2TextView).To(vm => vm.PhoneNumber2);
        bindingSet.Bind(_phoneNumber2PlaceholderTextView).ToLocalizationId("PhoneNumber2");

        bindingSet.Bind(_innTextView).To(vm => vm.Inn);
        bindingSet.Bind(_innPlaceholderTextView).ToLocalizationId("IpnTitle");

        // The profile button and its separator both follow IsBuyerProfileAvailable, so they appear
        // and disappear together.
        bindingSet.Bind(_profileImageButton)
            .For(v => v.BindVisible())
            .To(vm => vm.IsBuyerProfileAvailable);
        bindingSet.Bind(_profileImageButton)
            .For(v => v.BindClick())
            .To(vm => vm.NavigateToSearchBuyerProfileCommand);
        bindingSet.Bind(_profileSeparator).For(v => v.BindVisible()).To(vm => vm.IsBuyerProfileAvailable);

        // The copy and call buttons both follow HasPhoneNumber. Only the copy button has a
        // separator, which is bound to the same flag.
        bindingSet.Bind(_copyImageButton)
            .For(v => v.BindClick())
            .To(vm => vm.CopyPhoneNumberCommand);
        bindingSet.Bind(_copyImageButton)
            .For(v => v.BindVisible())
            .To(vm => vm.HasPhoneNumber);
        bindingSet.Bind(_copySeparator).For(v => v.BindVisible()).To(vm => vm.HasPhoneNumber);

        // Tapping the call button runs CallClientCommand, and the button is visible only when a
        // phone number is present.
        bindingSet.Bind(_callImageButton)
            .For(v => v.BindClick())
            .To(vm => vm.CallClientCommand);
        bindingSet.Bind(_callImageButton)
            .For(v => v.BindVisible())
            .To(vm => vm.HasPhoneNumber);
    }
}
