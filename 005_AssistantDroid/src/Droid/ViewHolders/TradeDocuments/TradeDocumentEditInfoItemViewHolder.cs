/*
 * Binds one editable information row of a trade document to a TradeDocumentEditInfoItemViewModel.
 * InitView looks up each widget once, mostly label and edit-text pairs inside included layouts,
 * and then styles them through InitEditTextsAndLayouts. CreateBindingSet wires those fields to the
 * view model with MvvmCross fluent bindings; it uses the fields filled in InitView, so it only
 * works if InitView has already run. Visibility is switched in groups by CanEditClientInfo,
 * CanEditKzkInfo, CanEditInvoiceInfo and IsKzkDocument. Several edit texts are made non-focusable,
 * so a tap runs a command or opens the payments spinner instead of the keyboard, and the two
 * subscriptions made during setup are released in Dispose.
 */
using System;
using Android.App;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content.Resources;
using Assistant.Converters;
using Assistant.Droid.Bindings;
using Assistant.Droid.Extensions;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.Editing;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.WeakSubscription;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;
using R = Assistant.Droid.Resource;

namespace Assistant.Droid.ViewHolders.TradeDocuments;

public class TradeDocumentEditInfoItemViewHolder : BindableViewHolder<TradeDocumentEditInfoItemViewModel>
{
    /// <summary>
    /// Disposable returned by the phone-number styling extension; it is kept so Dispose can end the
    /// text-changed handling.
    /// </summary>
    private IDisposable _phoneNumberEditTextChangedSubscription;
    /// <summary>
    /// Weak click subscription that turns a tap on the first-payment field into a click on the
    /// payments spinner; held here only so Dispose can release it.
    /// </summary>
    private IDisposable _firstPaymentEditTextClickSubscription;

    private TextView _documentPaymentStatusTextView;

    private View _clientNameIncludeLayout;
    private TextView _clientNameTextView;
    private EditText _clientNameEditText;

    private View _phoneNumberIncludeLayout;
    private TextView _phoneNumberTextView;
    private EditText _phoneNumberEditText;

    private View _shipmentDateLayout;
    private TextView _shipmentDateTextView;
    private EditText _shipmentDateEditText;

    private View _firstPaymentLayout;
    private TextView _firstPaymentTextView;
    private EditText _firstPaymentEditText;

    private MvxSpinner _paymentsSpinner;

    private TextView _goodsListTextView;
    private FrameLayout _firstPaymentFragmentLayout;

    private View _organisationTitleLayout;
    private TextView _organisationTitleTextView;
    private EditText _organisationTitleEditText;

    private View _organisationPhoneNumber1Layout;
    private TextView _organisationPhoneNumber1TextView;
    private EditText _organisationPhoneNumber1EditText;
    private View _organisationPhoneNumber2Layout;
    private TextView _organisationPhoneNumber2TextView;
    private EditText _organisationPhoneNumber2EditText;
    private View _innLayout;
    private TextView _innTextView;
    private EditText _innEditText;
    private View _edrpouLayout;
    private TextView _edrpouTextView;
    private EditText _edrpouEditText;

    private TextView _storeTextView;
    private EditText _storeEditText;

    /// <summary>
    /// JNI constructor used by Xamarin.Android when the runtime recreates a managed wrapper for an
    /// existing Java object.
    /// </summary>
    public TradeDocumentEditInfoItemViewHolder(IntPtr handle, JniHandleOwnership ownership)
        : base(handle, ownership)
    {
    }

    /// <summary>
    /// Regular constructor taking the inflated item view and the binding context passed on to the
    /// bindable base.
    /// </summary>
    public TradeDocumentEditInfoItemViewHolder(View itemView, IMvxAndroidBindingContext context)
        : base(itemView, context)
    {
    }

    protected override void Dispose(bool disposing)
    {
        // Subscriptions are released only on an explicit dispose, not from the finalizer path.
        // Setting each one to null makes a repeated Dispose call do nothing for them.
        if (disposing)
        {
            _phoneNumberEditTextChangedSubscription?.Dispose();
            _phoneNumberEditTextChangedSubscription = null;
            _firstPaymentEditTextClickSubscription?.Dispose();
            _firstPaymentEditTextClickSubscription = null;
        }

        // Base disposal runs after the local subscriptions are gone, so their handlers no longer
        // fire during teardown.
        base.Dispose(disposing);
    }

    protected override void InitView(View itemView)
    {
        _documentPaymentStatusTextView = itemView.FindViewById<TextView>(R.Id.information_item_payment_status_text_view);

        // Each included layout reuses the child ids text_view and edit_text, so the children are
        // looked up inside their own include. A lookup on itemView would return the first matching
        // view in the tree, which is always the same pair.
        _clientNameIncludeLayout = itemView.FindViewById<View>(R.Id.client_name_include);
        _clientNameTextView = _clientNameIncludeLayout.FindViewById<TextView>(Resource.Id.text_view);
        _clientNameEditText = _clientNameIncludeLayout.FindViewById<EditText>(Resource.Id.edit_text);

        _phoneNumberIncludeLayout = itemView.FindViewById<View>(R.Id.phone_number_include);
        _phoneNumberTextView = _phoneNumberIncludeLayout.FindViewById<TextView>(Resource.Id.text_view);
        _phoneNumberEditText = _phoneNumberIncludeLayout.FindViewById<EditText>(Resource.Id.edit_text);

        _shipmentDateLayout = itemView.FindViewById<View>(R.Id.shipment_date_layout);
        _shipmentDateTextView = _shipmentDateLayout.FindViewById<TextView>(Resource.Id.text_view);
        _shipmentDateEditText = _shipmentDateLayout.FindViewById<EditText>(Resource.Id.edit_text);

        _firstPaymentLayout = itemView.FindViewById<View>(R.Id.first_payment_layout);
        _firstPaymentTextView = _firstPaymentLayout.FindViewById<TextView>(Resource.Id.text_view);
        _firstPaymentEditText = _firstPaymentLayout.FindViewById<EditText>(Resource.Id.edit_text);
        // The spinner is looked up on itemView, outside the first-payment include, although that
        // include's edit text opens it.
        _paymentsSpinner = itemView.FindViewById<MvxSpinner>(R.Id.payments_spinner);

        _goodsListTextView = itemView.FindViewById<TextView>(R.Id.goodsListTextView);
        // Container for the first-payment area; its visibility is bound alongside the spinner.
        _firstPaymentFragmentLayout = itemView.FindViewById<FrameLayout>(R.Id.fragmentContainerView);

        _organisationTitleLayout = itemView.FindViewById<View>(R.Id.organisation_title_include);
        _organisationTitleTextView = _organisationTitleLayout.FindViewById<TextView>(Resource.Id.text_view);
        _organisationTitleEditText = _organisationTitleLayout.FindViewById<EditText>(Resource.Id.edit_text);

        _edrpouLayout = itemView.FindViewById<View>(R.Id.edrpou_include);
        _edrpouTextView = _edrpouLayout.FindViewById<TextView>(Resource.Id.text_view);
        _edrpouEditText = _edrpouLayout.FindViewById<EditText>(Resource.Id.edit_text);
        _organisationPhoneNumber1Layout = itemView.FindViewById<View>(R.Id.organisation_phone_number_1_include);
        _organisationPhoneNumber1TextView = _organisationPhoneNumber1Layout.FindViewById<TextView>(Resource.Id.text_view);
        _organisationPhoneNumber1EditText = _organisationPhoneNumber1Layout.FindViewById<EditText>(Resource.Id.edit_text);
        _organisationPhoneNumber2Layout = itemView.FindViewById<View>(R.Id.organisation_phone_number_2_include);
        _organisationPhoneNumber2TextView = _organisationPhoneNumber2Layout.FindViewById<TextView>(Resource.Id.text_view);
        _organisationPhoneNumber2EditText = _organisationPhoneNumber2Layout.FindViewById<EditText>(Resource.Id.edit_text);
        _innLayout = itemView.FindViewById<View>(R.Id.inn_include);
        _innTextView = _innLayout.FindViewById<TextView>(Resource.Id.text_view);
        _innEditText = _innLayout.FindViewById<EditText>(Resource.Id.edit_text);
        
        // The store views have their own ids and sit directly in the item view, not in an include.
        _storeTextView = itemView.FindViewById<TextView>(R.Id.store_text_view);
        _storeEditText = itemView.FindViewById<EditText>(R.Id.store_edit_text);

        // Styling comes last because it dereferences every field assigned above, and it also
        // creates the two subscriptions released in Dispose.
        InitEditTextsAndLayouts();
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TradeDocumentEditInfoItemViewModel>, TradeDocumentEditInfoItemViewModel> bindingSet)
    {
        // Background colour and text of the status label both come from CompositeStatus, through
        // two different converters. Whether the label is shown depends only on
        // IsDocumentStatusVisible.
        bindingSet.Bind(_documentPaymentStatusTextView).For(v => v.BindBackgroundColor()).To(vm => vm.DocumentState.CompositeStateEntity.CompositeStatus).WithConversion<EnumToColorConverter>();
        bindingSet.Bind(_documentPaymentStatusTextView).To(vm => vm.DocumentState.CompositeStateEntity.CompositeStatus).WithConversion<EnumToStringPresentationConverter>();
        bindingSet.Bind(_documentPaymentStatusTextView).For(v => v.BindVisible()).To(vm => vm.IsDocumentStatusVisible);

        bindingSet.Bind(_clientNameTextView).ToLocalizationId("DocumentClientName");
        bindingSet.Bind(_clientNameEditText).To(vm => vm.ClientName);
        bindingSet.Bind(_clientNameEditText).For(v => v.Hint).ToLocalizationId("DocumentClientName");

        bindingSet.Bind(_phoneNumberTextView).ToLocalizationId("DocumentClientPhone");
        bindingSet.Bind(_phoneNumberEditText).To(vm => vm.ClientPhone);
        // The phone hint shows the view model's CountryCode instead of a localized caption.
        bindingSet.Bind(_phoneNumberEditText).For(v => v.Hint).To(vm => vm.CountryCode);

        // Client name and client phone are shown or hidden together by the same flag.
        bindingSet.Bind(_clientNameIncludeLayout).For(v => v.BindVisible()).To(vm => vm.CanEditClientInfo);
        bindingSet.Bind(_phoneNumberIncludeLayout).For(v => v.BindVisible()).To(vm => vm.CanEditClientInfo);

        bindingSet.Bind(_shipmentDateTextView).ToLocalizationId("ShippingDate");
        bindingSet.Bind(_shipmentDateEditText).For(v => v.Hint).ToLocalizationId("FilteringDate");
        // One-way binding: the date is only displayed, formatted as dd.MM.yyyy, and a null value
        // goes through the nullable converter. Changes go through ChooseShipmentDateCommand, which
        // runs on a tap because the field cannot take focus.
        bindingSet.Bind(_shipmentDateEditText).To(vm => vm.ShipmentDate).WithConversion<NullableDateTimeOffsetToStringConverter>("dd.MM.yyyy").OneWay();
        bindingSet.Bind(_shipmentDateEditText).For(v => v.BindClick()).To(vm => vm.ChooseShipmentDateCommand);
        bindingSet.Bind(_shipmentDateLayout).For(v => v.BindVisible()).To(vm => vm.CanEditKzkInfo);

        bindingSet.Bind(_firstPaymentTextView).ToLocalizationId("FirstPayment");
        // FirstPayment is display-only in the edit text. The user's choice goes through the
        // spinner's SelectedItem, which is bound two-way to FirstPaymentPart below.
        bindingSet.Bind(_firstPaymentEditText).To(vm => vm.FirstPayment).OneWay();
        // The first-payment container and the spinner share CanEditKzkInfo with the shipment date,
        // so the whole group appears and disappears together.
        bindingSet.Bind(_firstPaymentFragmentLayout).For(v => v.BindVisible()).To(vm => vm.CanEditKzkInfo);
        bindingSet.Bind(_paymentsSpinner).For(v => v.BindVisible()).To(vm => vm.CanEditKzkInfo);
        // PaymentParts feeds the spinner's items, and the selected entry is written back to
        // FirstPaymentPart.
        bindingSet.Bind(_paymentsSpinner).For(v => v.ItemsSource).To(vm => vm.PaymentParts);
        bindingSet.Bind(_paymentsSpinner).For(v => v.SelectedItem).To(vm => vm.FirstPaymentPart).TwoWay();

        bindingSet.Bind(_goodsListTextView).ToLocalizationId("GoodsList");

        // Each of the five organisation fields below is tied to CanEditInvoiceInfo and runs
        // SelectAgentCommand on a tap. Their text is filled from the view model, since none of
        // them can take focus for typing.
        bindingSet.Bind(_organisationTitleLayout).For(v => v.BindVisible()).To(vm => vm.CanEditInvoiceInfo);
        bindingSet.Bind(_organisationTitleTextView).ToLocalizationId("OrganisationTitle");
        bindingSet.Bind(_organisationTitleEditText).To(vm => vm.AgentTitle);
        bindingSet.Bind(_organisationTitleEditText).For(v => v.Hint).ToLocalizationId("OrganisationPlaceholder");
        bindingSet.Bind(_organisationTitleEditText).For(v => v.BindClick()).To(vm => vm.SelectAgentCommand);

        bindingSet.Bind(_edrpouLayout).For(v => v.BindVisible()).To(vm => vm.CanEditInvoiceInfo);
        bindingSet.Bind(_edrpouTextView).ToLocalizationId("EdrpouTitle");
        bindingSet.Bind(_edrpouEditText).To(vm => vm.Edrpou);
        bindingSet.Bind(_edrpouEditText).For(v => v.Hint).ToLocalizationId("EdrpouPlaceholder");
        bindingSet.Bind(_edrpouEditText).For(v => v.BindClick()).To(vm => vm.SelectAgentCommand);

        bindingSet.Bind(_innLayout).For(v => v.BindVisible()).To(vm => vm.CanEditInvoiceInfo);
        bindingSet.Bind(_innTextView).ToLocalizationId("IpnTitle");
        bindingSet.Bind(_innEditText).To(vm => vm.Inn);
        bindingSet.Bind(_innEditText).For(v => v.Hint).ToLocalizationId("IpnPlaceholder");
        bindingSet.Bind(_innEditText).For(v => v.BindClick()).To(vm => vm.SelectAgentCommand);

        bindingSet.Bind(_organisationPhoneNumber1Layout).For(v => v.BindVisible()).To(vm => vm.CanEditInvoiceInfo);
        bindingSet.Bind(_organisationPhoneNumber1TextView).ToLocalizationId("PhoneNumber1");
        bindingSet.Bind(_organisationPhoneNumber1EditText).To(vm => vm.PhoneNumber1);
        bindingSet.Bind(_organisationPhoneNumber1EditText).For(v => v.Hint).ToLocalizationId("PhoneNumber1");
        bindingSet.Bind(_organisationPhoneNumber1EditText).For(v => v.BindClick()).To(vm => vm.SelectAgentCommand);

        bindingSet.Bind(_organisationPhoneNumber2Layout).For(v => v.BindVisible()).To(vm => vm.CanEditInvoiceInfo);
        bindingSet.Bind(_organisationPhoneNumber2TextView).ToLocalizationId("PhoneNumber2");
        bindingSet.Bind(_organisationPhoneNumber2EditText).To(vm => vm.PhoneNumber2);
        bindingSet.Bind(_organisationPhoneNumber2EditText).For(v => v.Hint).ToLocalizationId("PhoneNumber2");
        bindingSet.Bind(_organisationPhoneNumber2EditText).For(v => v.BindClick()).To(vm => vm.SelectAgentCommand);

        bindingSet.Bind(_storeTextView).ToLocalizationId("MarketStoreTitle");
        bindingSet.Bind(_storeTextView).For(v => v.BindVisible()).To(vm => vm.IsKzkDocument);
        // The converter maps true to 0, meaning no end drawable, and false to the arrow-right
        // resource. So the arrow appears only when IsEditingModeRegular is false.
        bindingSet.Bind(_storeEditText).For(v => v.BindCompoundDrawableEnd()).To(vm => vm.IsEditingModeRegular).WithConversion((bool value) => value ? 0 : R.Drawable.ic_arrow_right);
        bindingSet.Bind(_storeEditText).To(vm => vm.SelectedMarketStoreName);
        bindingSet.Bind(_storeEditText).For(v => v.BindClick()).To(vm => vm.SelectMarketStoreCommand);
        // The store label and the store field are both shown only for a document where
        // IsKzkDocument is true.
        bindingSet.Bind(_storeEditText).For(v => v.BindVisible()).To(vm => vm.IsKzkDocument);
    }

    /// <summary>
    /// Applies one-time visual and input settings that the bindings do not cover, and creates the
    /// two subscriptions owned by this holder.
    /// </summary>
    private void InitEditTextsAndLayouts()
    {
        // The colour is resolved once and applied to every included field container. The store
        // views are not among them.
        var textboxColor = Resource.Color.textbox_activated_color.GetColor();
        _clientNameIncludeLayout.SetBackgroundColor(textboxColor);
        _phoneNumberIncludeLayout.SetBackgroundColor(textboxColor);
        _shipmentDateLayout.SetBackgroundColor(textboxColor);
        _firstPaymentLayout.SetBackgroundColor(textboxColor);
        _organisationTitleLayout.SetBackgroundColor(textboxColor);
        _edrpouLayout.SetBackgroundColor(textboxColor);
        _innLayout.SetBackgroundColor(textboxColor);
        _organisationPhoneNumber1Layout.SetBackgroundColor(textboxColor);
        _organisationPhoneNumber2Layout.SetBackgroundColor(textboxColor);

        // Client name is the only free-text field given an input type here: a single line, a
        // person name, with each word capitalised.
        _clientNameEditText.SetSingleLine(true);
        _clientNameEditText.InputType = InputTypes.TextVariationPersonName | InputTypes.TextFlagCapWords;
        // Non-focusable fields never raise the soft keyboard, so a tap reaches the bound click
        // command or the spinner forwarder instead.
        _shipmentDateEditText.Focusable = false;
        _firstPaymentEditText.Focusable = false;

        _organisationTitleEditText.Focusable = false;
        _edrpouEditText.Focusable = false;
        _innEditText.Focusable = false;
        _organisationPhoneNumber1EditText.Focusable = false;
        _organisationPhoneNumber2EditText.Focusable = false;

        // The extension both styles the phone field and returns the subscription that Dispose
        // later releases.
        _phoneNumberEditTextChangedSubscription = _phoneNumberEditText.StyleAsPhoneNumberEditTextAndSubscribeToTextChanged();
        // A weak subscription does not keep this holder alive from the edit text's event. Tapping
        // the read-only first-payment field opens the spinner's dropdown as if the spinner itself
        // were clicked.
        _firstPaymentEditTextClickSubscription = _firstPaymentEditText.WeakSubscribe("Click", (s, e) => _paymentsSpinner.PerformClick());

        // Only these three fields get a fixed end icon here. The other invoice fields get none,
        // and the store arrow is set by binding.
        SetEditTextRightDrawable(_shipmentDateEditText, R.Drawable.ic_calendar);
        SetEditTextRightDrawable(_firstPaymentEditText, R.Drawable.ic_arrow_down);
        SetEditTextRightDrawable(_organisationTitleEditText, R.Drawable.ic_arrow_right);
    }

    /// <summary>
    /// Places the drawable in the end (right) slot at its intrinsic size and clears the other three
    /// slots. The drawable is loaded from the application context's resources with no theme.
    /// </summary>
    private void SetEditTextRightDrawable(EditText editText, int drawableId)
    {
        editText.SetCompoundDrawablesWithIntrinsicBounds(null, null, ResourcesCompat.GetDrawable(Application.Context.Resources, drawableId, null), null);
    }
}
