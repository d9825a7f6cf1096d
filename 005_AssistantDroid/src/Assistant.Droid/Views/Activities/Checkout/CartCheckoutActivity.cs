/*
 * Runs the cart checkout screen: it finds the form's views, prepares how each input behaves, and
 * binds them to CartCheckoutViewModel. InitView fills every view field, and CreateBindings reads
 * those fields, so the bindings rely on InitView having run first. Three view-model flags decide
 * which groups are shown: IsClientInfoVisible, IsKzkDocument and IsInvoiceDocument. Several inputs
 * cannot be focused and only fire commands when tapped, so their values come back from the view
 * model. InitView keeps two weak event subscriptions in fields, and Dispose releases them.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Cart.Checkout;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using Microsoft.Extensions.Logging;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.WeakSubscription;
using MvvmCross.Platforms.Android.Views;
using Object = Java.Lang.Object;

namespace Assistant.Droid.Views.Activities.Checkout
{
    /// <summary>
    /// AdjustResize resizes the window to make room for the soft keyboard instead of drawing the
    /// keyboard over it. The screen is locked to portrait orientation.
    /// </summary>
    [Activity(Label = "CartCheckoutActivity",
        WindowSoftInputMode = SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class CartCheckoutActivity : AssistantBaseActivity<CartCheckoutViewModel>
    {
        /// <summary>
        /// Token for the TextChanged handler on the client phone field. It stays null if
        /// InitPhoneNumberEditText found no field, and Dispose uses it to detach the handler.
        /// </summary>
        private IDisposable _phoneNumberEditTextChangedSubscription;
        /// <summary>
        /// Token for the handler that forwards taps on the first-payment field to the payments
        /// spinner.
        /// </summary>
        private IDisposable _firstPaymentEditTextClickSubscription;

        private ImageButton _backImageButton;
        private TextView _actionBarTitleTextView;
        
        /// <summary>
        /// Its buttons come from the view model's document-type strings, and the checked button is
        /// tied to SelectedDocumentIndex.
        /// </summary>
        private MaterialButtonToggleGroup _documentTypeToggleGroup;

        /// <summary>
        /// Each "Layout" View field is a container holding a placeholder label and an edit text.
        /// Every container reuses the ids inputItemPlaceholderTextView and inputItemEditText, so
        /// its children must be looked up inside that container.
        /// </summary>
        private View _clientNameIncludeLayout;
        private TextView _clientNameTextView;
        private EditText _clientNameEditText;

        private View _phoneNumberIncludeLayout;
        private TextView _phoneNumberTextView;
        private EditText _phoneNumberEditText;

        private TextView _totalPricePlaceholderTextView;
        private TextView _totalPriceTextView;
        private Button _checkoutButton;
        private View _loadingViewLayout;

        private View _shipmentDateLayout;
        private TextView _shipmentDateTextView;
        private EditText _shipmentDateEditText;

        private View _firstPaymentLayout;
        private TextView _firstPaymentTextView;
        private EditText _firstPaymentEditText;

        /// <summary>
        /// Holds the view model's payment parts. The first-payment edit text only displays the
        /// chosen value and opens this spinner when tapped.
        /// </summary>
        private MvxSpinner _paymentsSpinner;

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
        /// Wraps the client-info block, which is hidden whenever IsInvoiceDocument is true.
        /// </summary>
        private LinearLayout _clientInfoLinearLayout;
        private FrameLayout _firstPaymentFragmentLayout;
        
        /// <summary>
        /// Hands the checkout layout to the base class. Every id looked up in InitView must exist
        /// in that layout.
        /// </summary>
        public CartCheckoutActivity()
            : base(Resource.Layout.AssistantCartCheckoutView)
        {
        }

        /// <summary>
        /// Subscriptions are released only when disposing is true, before the base class is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Setting each token to null after disposing it means a second Dispose call skips
                // it through the null-conditional.
                _phoneNumberEditTextChangedSubscription?.Dispose();
                _phoneNumberEditTextChangedSubscription = null;

                _firstPaymentEditTextClickSubscription?.Dispose();
                _firstPaymentEditTextClickSubscription = null;
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Looks up every view, then styles and configures the inputs. The lookup order matters
        /// only in that all fields must be set before the Init helpers below read them.
        /// </summary>
        protected override void InitView()
        {
            base.InitView();

            _backImageButton = FindViewById<ImageButton>(Resource.Id.backButton);
            _actionBarTitleTextView = FindViewById<TextView>(Resource.Id.assistantActionBarTitleTextView);
            
            _documentTypeToggleGroup = FindViewById<MaterialButtonToggleGroup>(Resource.Id.documentTypesToggleGroup);
            
            _clientNameIncludeLayout = FindViewById<View>(Resource.Id.nameIncludeLayout);
            // The lookup goes through the container. Calling FindViewById on the activity with the
            // shared child id would return the first matching child in the hierarchy, whatever
            // container it belongs to.
            _clientNameTextView = _clientNameIncludeLayout.FindViewById<TextView>(Resource.Id.inputItemPlaceholderTextView);
            _clientNameEditText = _clientNameIncludeLayout.FindViewById<EditText>(Resource.Id.inputItemEditText);

            _phoneNumberIncludeLayout = FindViewById<View>(Resource.Id.phoneNumberIncludeLayout);
            _phoneNumberTextView = _phoneNumberIncludeLayout.FindViewById<TextView>(Resource.Id.inputItemPlaceholderTextView);
            _phoneNumberEditText = _phoneNumberIncludeLayout.FindViewById<EditText>(Resource.Id.inputItemEditText);

            _checkoutButton = FindViewById<Button>(Resource.Id.buyNowButton);
            
            _totalPricePlaceholderTextView = FindViewById<TextView>(Resource.Id.priceToPayPlaceholderTextView);
            _totalPriceTextView = FindViewById<TextView>(Resource.Id.priceToPayTextView);
            
            // This id comes from LoadingViewLayoutId rather than a fixed Resource.Id constant.
            _loadingViewLayout = FindViewById<View>(LoadingViewLayoutId.Value);
            
            _shipmentDateLayout = FindViewById<View>(Resource.Id.shipmentDateLayout);
            _shipmentDateTextView = _shipmentDateLayout.FindViewById<TextView>(Resource.Id.inputItemPlaceholderTextView);
            _shipmentDateEditText = _shipmentDateLayout.FindViewById<EditText>(Resource.Id.inputItemEditText);

            // The frame's visibility is bound separately from the first-payment input it is looked
            // up next to.
            _firstPaymentFragmentLayout = FindViewById<FrameLayout>(Resource.Id.firstPaymentFragmentLayout);

            _firstPaymentLayout = FindViewById<View>(Resource.Id.firstPaymentLayout);
            _firstPaymentTextView = _firstPaymentLayout.FindViewById<TextView>(Resource.Id.inputItemPlaceholderTextView);
            _firstPaymentEditText = _firstPaymentLayout.FindViewById<EditText>(Resource.Id.inputItemEditText);
            _paymentsSpinner = FindViewById<MvxSpinner>(Resource.Id.firstPaymentSpinner);

            _organisationTitleLayout = FindViewById<View>(Resource.Id.organisationTitleLayout);
            _organisationTitleTextView = _organisationTitleLayout.FindViewById<TextView>(Resource.Id.inputItemPlaceholderTextView);
            _organisationTitleEditText = _organisationTitleLayout.FindViewById<EditText>(Resource.Id.inputItemEditText);

            _edrpouLayout = FindViewById<View>(Resource.Id.edrpouLayout);
            _edrpouTextView = _edrpouLayout.FindViewById<TextView>(Resource.Id.inputItemPlaceholderTextView);
            _edrpouEditText = _edrpouLayout.FindViewById<EditText>(Resource.Id.inputItemEditText);
            
            // The store label and field are not inside an input-item container, so they are found
            // directly on the activity.
            _storeTextView = FindViewById<TextView>(Resource.Id.storePlaceholderTextView);
            _storeEditText = FindViewById<EditText>(Resource.Id.storeEditText);
            
            _organisationPhoneNumber1Layout = FindViewById<View>(Resource.Id.organisationPhoneNumber1Layout);
            _organisationPhoneNumber1TextView = _organisationPhoneNumber1Layout.FindViewById<TextView>(Resource.Id.inputItemPlaceholderTextView);
            _organisationPhoneNumber1EditText = _organisationPhoneNumber1Layout.FindViewById<EditText>(Resource.Id.inputItemEditText);

            _organisationPhoneNumber2Layout = FindViewById<View>(Resource.Id.organisationPhoneNumber2Layout);
            _organisationPhoneNumber2TextView = _organisationPhoneNumber2Layout.FindViewById<TextView>(Resource.Id.inputItemPlaceholderTextView);
            _organisationPhoneNumber2EditText = _organisationPhoneNumber2Layout.FindViewById<EditText>(Resource.Id.inputItemEditText);

            _innLayout = FindViewById<View>(Resource.Id.innLayout);
            _innTextView = _innLayout.FindViewById<TextView>(Resource.Id.inputItemPlaceholderTextView);
            _innEditText = _innLayout.FindViewById<EditText>(Resource.Id.inputItemEditText);
            
            _clientInfoLinearLayout = FindViewById<LinearLayout>(Resource.Id.clientInfoLinearLayout);
            
            // These helpers dereference the fields found above. A missing view in the layout would
            // throw here.
            InitInputLayouts();
            InitEditTexts();

            _clientNameEditText.SetSingleLine();
            // Restricts the client name to a person-name keyboard that capitalises the first
            // letter of each word.
            _clientNameEditText.InputType = Android.Text.InputTypes.TextVariationPersonName | Android.Text.InputTypes.TextFlagCapWords;

            // Runs last. It checks for a null phone field itself before setting anything up.
            InitPhoneNumberEditText();
        }

        /// <summary>
        /// Binds the views to the view model. A plain Bind on a view uses its default target
        /// property, and ToLocalizationId fills the target with the localised text for the given
        /// key.
        /// </summary>
        protected override void CreateBindings(
            MvxFluentBindingDescriptionSet<IMvxAndroidView<CartCheckoutViewModel>, CartCheckoutViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            
            bindingSet.Bind(_backImageButton)
                .To(vm => vm.CloseCommand);

            bindingSet.Bind(_actionBarTitleTextView)
                .For(v => v.BindText())
                .ToLocalizationId("Checkout");

            bindingSet.Bind(_documentTypeToggleGroup)
                .For(v => v.BindItems())
                .To(vm => vm.AvailableDocumentTypesStringPresentation);

            bindingSet.Bind(_documentTypeToggleGroup)
                .For(v => v.BindCheckedButton())
                .To(vm => vm.SelectedDocumentIndex);

            // The client name and phone containers share the IsClientInfoVisible flag, so they are
            // always shown or hidden together.
            bindingSet.Bind(_clientNameIncludeLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.IsClientInfoVisible);

            bindingSet.Bind(_clientNameTextView)
                .ToLocalizationId("DocumentClientName");

            bindingSet.Bind(_clientNameEditText)
                .To(vm => vm.ClientName);
            
            bindingSet.Bind(_clientNameEditText)
                .For(v => v.Hint)
                .ToLocalizationId("ClientNamePlaceholderText");
            
            bindingSet.Bind(_phoneNumberIncludeLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.IsClientInfoVisible);
            
            bindingSet.Bind(_phoneNumberTextView)
                .ToLocalizationId("DocumentClientPhone");

            bindingSet.Bind(_phoneNumberEditText)
                .To(vm => vm.ClientPhone);

            // The hint shows the view model's CountryCode, so an empty phone field displays the
            // country code as a prompt.
            bindingSet.Bind(_phoneNumberEditText)
                .For(v => v.Hint)
                .To(vm => vm.CountryCode);
            
            bindingSet.Bind(_totalPriceTextView)
                .To(vm => vm.TotalPrice);

            bindingSet.Bind(_totalPricePlaceholderTextView)
                .ToLocalizationId("PriceToPay");
            
            // The shipment date, first-payment frame and store inputs are all tied to
            // IsKzkDocument, so they appear as one group.
            bindingSet.Bind(_shipmentDateLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.IsKzkDocument);

            bindingSet.Bind(_shipmentDateTextView)
                .ToLocalizationId("ShippingDate");
            
            bindingSet.Bind(_shipmentDateEditText)
                .For(v => v.Hint)
                .ToLocalizationId("FilteringDate");

            // One-way only: the field cannot be focused, so a new date arrives through
            // ChooseShipmentDateCommand. The converter formats it as two-digit day, two-digit
            // month and four-digit year, separated by dots.
            bindingSet.Bind(_shipmentDateEditText)
                .To(vm => vm.ShippingDate)
                .WithConversion<DateTimeOffsetToStringConverter>("dd.MM.yyyy")
                .OneWay();
            
            bindingSet.Bind(_shipmentDateEditText)
                .For(v => v.BindClick())
                .To(vm => vm.ChooseShipmentDateCommand);
            
            bindingSet.Bind(_checkoutButton)
                .To(vm => vm.ConfirmCommand);

            bindingSet.Bind(_firstPaymentFragmentLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.IsKzkDocument);

            bindingSet.Bind(_firstPaymentTextView)
                .ToLocalizationId("FirstPayment");

            // Display only. The real choice is made in the spinner, whose selection is bound
            // two-way to FirstPaymentPart below.
            bindingSet.Bind(_firstPaymentEditText)
                .To(vm => vm.FirstPayment)
                .OneWay();

            bindingSet.Bind(_paymentsSpinner)
                .For(v => v.ItemsSource)
                .To(vm => vm.PaymentParts);

            // TwoWay lets a spinner pick update FirstPaymentPart, and lets the view model
            // preselect an item.
            bindingSet.Bind(_paymentsSpinner)
                .For(v => v.SelectedItem)
                .To(vm => vm.FirstPaymentPart)
                .TwoWay();

            bindingSet.Bind(_checkoutButton)
                .For(v => v.BindText())
                .ToLocalizationId("CheckoutTitle");

            // The organisation title, edrpou, inn and both organisation phone inputs are shown
            // only for invoice documents. Each of them runs SelectAgentCommand when tapped.
            bindingSet.Bind(_organisationTitleLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.IsInvoiceDocument);
            
            bindingSet.Bind(_organisationTitleTextView)
                .ToLocalizationId("OrganisationTitle");

            bindingSet.Bind(_organisationTitleEditText)
                .To(vm => vm.OrganisationTitle);

            bindingSet.Bind(_organisationTitleEditText)
                .For(v => v.Hint)
                .ToLocalizationId("OrganisationPlaceholder");
            
            // The organisation fields cannot be focused, so this click binding is the only way to
            // change them. Their text reflects whatever agent the view model stores.
            bindingSet.Bind(_organisationTitleEditText)
                .For(v => v.BindClick())
                .To(vm => vm.SelectAgentCommand);

            bindingSet.Bind(_edrpouLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.IsInvoiceDocument);
            
            bindingSet.Bind(_edrpouTextView)
                .ToLocalizationId("EdrpouTitle");

            bindingSet.Bind(_edrpouEditText)
                .To(vm => vm.Edrpou);
            
            bindingSet.Bind(_edrpouEditText)
                .For(v => v.Hint)
                .ToLocalizationId("EdrpouPlaceholder");
            
            bindingSet.Bind(_edrpouEditText)
                .For(v => v.BindClick())
                .To(vm => vm.SelectAgentCommand);
            
            bindingSet.Bind(_storeTextView)
                .ToLocalizationId("MarketStoreTitle");
            
            // The store label and its field are bound separately to IsKzkDocument because no
            // shared container wraps them.
            bindingSet.Bind(_storeTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.IsKzkDocument);
            
            bindingSet.Bind(_storeEditText)
                .To(vm => vm.SelectedMarketStoreName);

            // Tapping the store field runs SelectMarketStoreCommand instead of opening a keyboard.
            // The selected name then comes back through SelectedMarketStoreName.
            bindingSet.Bind(_storeEditText)
                .For(v => v.BindClick())
                .To(vm => vm.SelectMarketStoreCommand);
            
            bindingSet.Bind(_storeEditText)
                .For(v => v.BindVisible())
                .To(vm => vm.IsKzkDocument);

            bindingSet.Bind(_innLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.IsInvoiceDocument);
            
            bindingSet.Bind(_innTextView)
                .ToLocalizationId("IpnTitle");

            bindingSet.Bind(_innEditText)
                .To(vm => vm.Ipn);
            
            bindingSet.Bind(_innEditText)
                .For(v => v.Hint)
                .ToLocalizationId("IpnPlaceholder");
            
            bindingSet.Bind(_innEditText)
                .For(v => v.BindClick())
                .To(vm => vm.SelectAgentCommand);
            
            bindingSet.Bind(_organisationPhoneNumber1Layout)
                .For(v => v.BindVisible())
                .To(vm => vm.IsInvoiceDocument);
                        
            bindingSet.Bind(_organisationPhoneNumber1TextView)
                .ToLocalizationId("PhoneNumber1");
            
            bindingSet.Bind(_organisationPhoneNumber1EditText)
                .To(vm => vm.PhoneNumber1);
            
            bindingSet.Bind(_organisationPhoneNumber1EditText)
                .For(v => v.Hint)
                .ToLocalizationId("PhoneNumber1");
            
            bindingSet.Bind(_organisationPhoneNumber1EditText)
                .For(v => v.BindClick())
                .To(vm => vm.SelectAgentCommand);
            
            bindingSet.Bind(_organisationPhoneNumber2Layout)
                .For(v => v.BindVisible())
                .To(vm => vm.IsInvoiceDocument);
            
            bindingSet.Bind(_organisationPhoneNumber2TextView)
                .ToLocalizationId("PhoneNumber2");

            bindingSet.Bind(_organisationPhoneNumber2EditText)
                .To(vm => vm.PhoneNumber2);

            bindingSet.Bind(_organisationPhoneNumber2EditText)
                .For(v => v.Hint)
                .ToLocalizationId("PhoneNumber2");
            
            bindingSet.Bind(_organisationPhoneNumber2EditText)
                .For(v => v.BindClick())
                .To(vm => vm.SelectAgentCommand);
            
            // BindHidden inverts the flag. The client-info block therefore disappears exactly when
            // the invoice fields bound to the same flag become visible.
            bindingSet.Bind(_clientInfoLinearLayout)
                .For(v => v.BindHidden())
                .To(vm => vm.IsInvoiceDocument);
        }

        /// <summary>
        /// Sets the click forwarding for the first-payment field and makes picker-style fields
        /// non-focusable. It also adds end-side icons to three fields.
        /// </summary>
        private void InitEditTexts()
        {
            // The handler ignores its arguments and calls PerformClick on the spinner, which opens
            // its item list.
            _firstPaymentEditTextClickSubscription =
                _firstPaymentEditText.WeakSubscribe("Click", new EventHandler((_, _) => { _paymentsSpinner.PerformClick(); }));

            _clientNameEditText.SetSingleLine(true);

            // A non-focusable EditText takes no keyboard input but still raises Click, which the
            // click bindings and the subscription above depend on.
            _shipmentDateEditText.Focusable = false;
            _firstPaymentEditText.Focusable = false;

            _organisationTitleEditText.Focusable = false;
            _edrpouEditText.Focusable = false;
            _innEditText.Focusable = false;

            _organisationPhoneNumber1EditText.Focusable = false;
            _organisationPhoneNumber2EditText.Focusable = false;

            // Only the date, first-payment and organisation title fields get icons. The other
            // non-focusable fields are left without one.
            SetEditTextRightDrawable(_shipmentDateEditText, Resource.Drawable.ic_date);
            SetEditTextRightDrawable(_firstPaymentEditText, Resource.Drawable.ic_chevron_64);
            SetEditTextRightDrawable(_organisationTitleEditText, Resource.Drawable.ic_search);
        }

        /// <summary>
        /// Puts the drawable, at its own size, in the end slot. Passing null for the other three
        /// slots clears any drawable already set there.
        /// </summary>
        private void SetEditTextRightDrawable(EditText editText, int drawableId)
        {
            editText.SetCompoundDrawablesWithIntrinsicBounds(null, null,
                AndroidX.Core.Content.Resources.ResourcesCompat.GetDrawable(Resources, drawableId, null), null);
        }

        /// <summary>
        /// Gives every input-item container the same background colour. The store views and the
        /// client-info wrapper are left unchanged.
        /// </summary>
        private void InitInputLayouts()
        {
            _clientNameIncludeLayout.SetBackgroundColor(Resource.Color.inputItemViewBackground.GetColor());
            _phoneNumberIncludeLayout.SetBackgroundColor(Resource.Color.inputItemViewBackground.GetColor());
            _shipmentDateLayout.SetBackgroundColor(Resource.Color.inputItemViewBackground.GetColor());
            _firstPaymentLayout.SetBackgroundColor(Resource.Color.inputItemViewBackground.GetColor());
            _organisationTitleLayout.SetBackgroundColor(Resource.Color.inputItemViewBackground.GetColor());
            _edrpouLayout.SetBackgroundColor(Resource.Color.inputItemViewBackground.GetColor());
            _innLayout.SetBackgroundColor(Resource.Color.inputItemViewBackground.GetColor());
            _organisationPhoneNumber1Layout.SetBackgroundColor(Resource.Color.inputItemViewBackground.GetColor());
            _organisationPhoneNumber2Layout.SetBackgroundColor(Resource.Color.inputItemViewBackground.GetColor());
        }

        /// <summary>
        /// Gives the client phone field a phone keypad and subscribes to its text changes.
        /// </summary>
        private void InitPhoneNumberEditText()
        {
            // With no phone field, no subscription is created, and Dispose's null-conditional
            // copes with the null token.
            if (_phoneNumberEditText == null)
            {
                return;
            }

            _phoneNumberEditText.InputType = Android.Text.InputTypes.ClassPhone;
            _phoneNumberEditTextChangedSubscription =
                _phoneNumberEditText.WeakSubscribe<EditText, Android.Text.TextChangedEventArgs>("TextChanged",
                    OnPhoneNumberEditTextChanged);
        }

        /// <summary>
        /// Moves the caret to the end after any text change, whether it came from typing or from
        /// the binding. For example, a five-character text gives a length of 5, so the caret is
        /// placed after the fifth character.
        /// </summary>
        private void OnPhoneNumberEditTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            _phoneNumberEditText.SetSelection(_phoneNumberEditText.Length());
        }
    }
}
