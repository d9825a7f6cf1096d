/*
 * Base screen for a manual document search, where the user types a full document number and picks
 * a year, with the views bound to a view model derived from DocumentsSearchManuallyBaseViewModel.
 * InitView looks up the views, and CreateBindings binds those same fields, so it relies on
 * InitView having run first. The edit text gets three hooks. The keyboard's search key goes
 * through OnEditorAction to DoSearch. A tap on its right-hand drawable goes through OnTouch and
 * resets the number in the view model. A weak text-changed subscription moves the caret to the end
 * after bulk edits. Dispose removes all three hooks.
 */
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Assistant.Extensions;
using Assistant.ViewModel.Abstract.Documents.Search;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Textfield;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.WeakSubscription;
using System;
using System.Windows.Input;

namespace Assistant.Droid.Views.Activities.Abstract;

public abstract class DocumentsSearchManuallyBaseActivity<TSearchManuallyViewModel>
    : AssistantBaseActivity<TSearchManuallyViewModel>,
      TextView.IOnEditorActionListener,
      View.IOnTouchListener
    where TSearchManuallyViewModel : DocumentsSearchManuallyBaseViewModel
{
    /// <summary>
    /// Index into GetCompoundDrawables(), whose array order is left, top, right, bottom, so 2 picks
    /// the right-hand drawable.
    /// </summary>
    private const int DrawableRightIndex = 2;

    private ImageButton _closeImageButton;
    
    private TextView _actionBarTitleTextView;
    private TextView _descriptionTextView;
    
    private EditText _searchEditText;
    private Button _searchButton;

    private MvxSpinner _dateSpinner;

    /// <summary>
    /// Kept so Dispose can end the weak TextChanged subscription made in InitSearchEditText.
    /// </summary>
    private IDisposable _textChangedSubscription;

    protected DocumentsSearchManuallyBaseActivity(int layoutId)
        : base(layoutId)
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Listeners are cleared and the subscription disposed so the edit text no longer holds
            // callbacks into this activity. Setting the field to null stops a second Dispose call
            // from reaching it again.
            _searchEditText?.SetOnEditorActionListener(null);
            _searchEditText?.SetOnTouchListener(null);
            
            _textChangedSubscription?.Dispose();
            _textChangedSubscription = null;
        }
        
        base.Dispose(disposing);
    }
    
    public bool OnEditorAction(TextView textView, ImeAction actionId, KeyEvent e)
    {
        if (actionId == ImeAction.Search && textView != null)
        {
            DoSearch(textView);
        }

        // Returns true for every action, not only Search, so the editor treats all IME actions as
        // handled.
        return true;
    }

    public bool OnTouch(View v, MotionEvent e)
    {
        if (e.Action == MotionEventActions.Down)
        {
            // A Down event counts as a tap on the right drawable when RawX is at least the edit
            // text's Right minus the drawable's width. For example, Right 1000 and a 48 px
            // drawable give 952, so a touch at RawX 960 resets the number.
            var drawableClickWidth = _searchEditText.Right - _searchEditText.GetCompoundDrawables()[DrawableRightIndex].Bounds.Width();
            if (e.RawX >= drawableClickWidth)
            {
                if (v is TextView)
                {
                    ViewModel.RestoreDocumentFullNumberToDefault();
                }

                // Consuming the Down event keeps the edit text from handling that tap itself.
                // Returning false elsewhere leaves normal touch handling in place.
                return true;
            }
        }

        return false;
    }
    
    protected override void InitView()
    {
        base.InitView();
        InitSearchEditText();
            
        _closeImageButton = FindViewById<ImageButton>(Resource.Id.closeButton);
        _actionBarTitleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
        _descriptionTextView = FindViewById<TextView>(Resource.Id.manualSearchDescription);
        _searchButton = FindViewById<Button>(Resource.Id.searchingButton);

        _dateSpinner = FindViewById<MvxSpinner>(Resource.Id.documenNumberDateSpinner);
    }
    
    protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<TSearchManuallyViewModel>, TSearchManuallyViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        
        bindingSet
            .Bind(_closeImageButton)
            .For(v => v.BindClick())
            .To(vm => vm.CloseCommand);
        
        bindingSet
            .Bind(_actionBarTitleTextView)
            .For(v => v.BindText())
            .ToLocalizationId("DocumentSearchTitle");

        bindingSet
            .Bind(_descriptionTextView)
            .For(v => v.BindText())
            .To(vm => vm.DocumentSearchDescription);

        bindingSet
            .Bind(_searchEditText)
            .For(v => v.Text)
            .To(vm => vm.DocumentFullNumber);

        bindingSet
            .Bind(_searchButton)
            .For(v => v.BindClick())
            .To(vm => vm.SearchCommand);
        
        bindingSet
            .Bind(_searchButton)
            .For(v => v.BindText())
            .ToLocalizationId("SearchTitle");

        bindingSet
            .Bind(_dateSpinner)
            .For(v => v.ItemsSource)
            .To(vm => vm.AvailableYearsRange);

        // Two-way, so a year the user picks in the spinner is written back to SelectedYear as well
        // as displayed from it.
        bindingSet
            .Bind(_dateSpinner)
            .For(v => v.SelectedItem)
            .To(vm => vm.SelectedYear)
            .TwoWay();
    }

    private void DoSearch(TextView textView)
    {
        // The command is checked through ICommand.CanExecute with the current text. The keyboard
        // is closed and the search started only when that check passes.
        if (((ICommand)ViewModel.SearchCommand).CanExecute(textView.Text))
        {
            this.CloseKeyboard();
            ViewModel.SearchCommand.ExecuteAsync();
        }
    }

    private void InitSearchEditText()
    {
        _searchEditText = FindViewById<EditText>(Resource.Id.docSearchByNumberEditText);
        _searchEditText.SetOnEditorActionListener(this);
        _searchEditText.SetOnTouchListener(this);
        
        // Subscribed by event name through a weak subscription, so the edit text does not keep
        // this activity alive through the handler.
        _textChangedSubscription = _searchEditText.WeakSubscribe<EditText, TextChangedEventArgs>(nameof(EditText.TextChanged), OnSearchEditTextChanged);
    }

    private void OnSearchEditTextChanged(object sender, TextChangedEventArgs e)
    {
        // Moves the caret only when the replaced and inserted character counts differ by more than
        // one. Typing one character (0 to 1) leaves it alone. Pasting or setting a 6-character
        // value over empty text (0 to 6) moves it to the end.
        if (Math.Abs(e.BeforeCount - e.AfterCount) > 1)
        {
            var textLength = _searchEditText.Text.Length;
            _searchEditText?.SetSelection(textLength, textLength);
        }
    }
}
