/*
 * Lets the user look up a client form by phone number. InitView finds the controls and attaches
 * weak event handlers for phone text changes and find-button clicks. CreateBindings connects the
 * same controls to FindClientFormViewModel, so a tap on the find button both runs ProceedCommand
 * through the binding and hides the keyboard through the click handler. The two subscription
 * tokens are kept in fields so Dispose can release them.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Text;
using Android.Views;
using Android.Widget;
using Assistant.Extensions;
using Assistant.ViewModel.Crm.ClientForm.Search;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.WeakSubscription;
using Assistant.Droid.Views.Activities.Abstract;
using SR = Assistant.Resources.Strings;

namespace Assistant.Droid.Views.Activities.Crm.ClientForm;

[Activity(Label = "FindClientFormActivity", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
public class FindClientFormActivity : AssistantBaseActivity<FindClientFormViewModel>
{
    private IDisposable _onFindButtonClickedSubscription;
    private IDisposable _phoneEditTextChangedSubscription;

    private ImageButton _backImageButton;
    private TextView _titleTextView;
    private TextView _descriptionTextView;
    private TextView _placeholderTextView;
    private EditText _phoneEditText;
    private MaterialButton _findButton;

    public FindClientFormActivity()
        : base(Resource.Layout.activity_find_clientform)
    {
    }

    protected override void InitView()
    {
        base.InitView();

        _backImageButton = FindViewById<ImageButton>(Resource.Id.backButton);
        _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
        _descriptionTextView = FindViewById<TextView>(Resource.Id.descriptionTextView);
        _placeholderTextView = FindViewById<TextView>(Resource.Id.placeholderTextView);
        _findButton = FindViewById<MaterialButton>(Resource.Id.findButton);
        _phoneEditText = FindViewById<EditText>(Resource.Id.phoneEditText);

        // A weak subscription does not let the view's event keep the activity alive; the returned
        // token is stored so it can be disposed later.
        _phoneEditTextChangedSubscription = _phoneEditText.WeakSubscribe<EditText, TextChangedEventArgs>("TextChanged", OnPhoneTextChanged);
        _onFindButtonClickedSubscription = _findButton.WeakSubscribe(nameof(_findButton.Click), OnLoginButtonClicked);
    }

    protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<FindClientFormViewModel>,
        FindClientFormViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet.Bind(_backImageButton)
            .For(v => v.BindClick())
            .To(vm => vm.CloseCommand);

        bindingSet.Bind(_titleTextView)
            .ToLocalizationId(nameof(SR.CrmFindClientForm));

        bindingSet.Bind(_descriptionTextView)
            .ToLocalizationId(nameof(SR.CrmFindClientFormDescription));

        bindingSet.Bind(_placeholderTextView)
            .ToLocalizationId(nameof(SR.DocumentClientPhone));

        bindingSet.Bind(_phoneEditText)
            .To(vm => vm.PhoneNumber);
        // The phone field is disabled while a search runs: the inverted combiner turns IsExecuting
        // true into Enabled false, and back to true when the command finishes.
        bindingSet.Bind(_phoneEditText)
            .For(v => v.Enabled)
            .ByCombining(new MvxInvertedValueCombiner(), vm => vm.ProceedCommand.IsExecuting);
        bindingSet.Bind(_phoneEditText)
            .For(v => v.Hint)
            .ToLocalizationId(nameof(SR.DocumentClientPhone));

        // Tapping runs ProceedCommand; the keyboard is closed separately by OnLoginButtonClicked.
        bindingSet.Bind(_findButton)
            .To(vm => vm.ProceedCommand)
            .OneWay();
        bindingSet.Bind(_findButton)
            .For(v => v.Text)
            .ToLocalizationId(nameof(SR.SearchTitle));
    }

    /// <summary>
    /// Releases both event subscriptions only on an explicit dispose; clearing the fields
    /// afterwards, together with the null-conditional calls, makes a second call do nothing. The
    /// base dispose runs last.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _onFindButtonClickedSubscription?.Dispose();
            _onFindButtonClickedSubscription = null;

            _phoneEditTextChangedSubscription?.Dispose();
            _phoneEditTextChangedSubscription = null;
        }

        base.Dispose(disposing);
    }

    private void OnLoginButtonClicked(object sender, System.EventArgs e)
    {
        this.CloseKeyboard();
    }

    /// <summary>
    /// Moves the caret to the end after every text change, whether typed or set through the
    /// PhoneNumber binding: with "12345" the length is 5, so SetSelection(5) puts the caret after
    /// the last digit. Changing only the selection does not raise TextChanged again.
    /// </summary>
    private void OnPhoneTextChanged(object sender, TextChangedEventArgs e)
    {
        _phoneEditText.SetSelection(_phoneEditText.Length());
    }
}
