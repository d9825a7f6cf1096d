/*
 * Shows a full-screen dialog where the user types a product code by hand and starts a search on
 * the bound view model. InitView looks up the child views and hooks listeners, and CreateBindings
 * ties them to the view model's commands, texts and selected code type. The keyboard's search
 * action runs the search, and touching the field's right-hand drawable clears the code. Lifecycle
 * overrides switch the soft-input mode, focus the field, and route the back button to the close
 * command only between OnStart and OnStop.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using RENRILIO.UI.Platforms.Droid.Views.Fragments;
using Android.Widget;
using Assistant.Droid.Converters;
using Assistant.Extensions;
using Assistant.ViewModel.Product.Search;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using Google.Android.Material.Snackbar;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.WeakSubscription;
using Assistant.Droid.Extensions;
using Assistant.Droid.Bindings;
using System.Windows.Input;

namespace Assistant.Droid.Views.Fragments.Scan
{
    [MvxFragmentPresentation(AddToBackStack = true)]
    [Register(nameof(EnterCodeManuallyFragment))]
    public class EnterCodeManuallyFragment : BaseDialogFragment<EnterCodeManuallyViewModel>, TextView.IOnEditorActionListener, View.IOnTouchListener
    {
        /// <summary>
        /// Index of the right drawable in the array from GetCompoundDrawables, which is ordered
        /// left, top, right, bottom.
        /// </summary>
        private const int DrawableRight = 2;

        /// <summary>
        /// Weak event subscriptions kept so Dispose can release them.
        /// </summary>
        private IDisposable _onSearchButtonClickSubscription;
        private IDisposable _onCloseButtonClickSubscription;

        private ImageButton _closeImageButton;
        private TextView _actionBarTitleTextView;
        private MaterialButtonToggleGroup _codeTypeToggleGroup;
        private TextView _descriptionTextView;
        private EditText _searchEditText;
        private Button _searchButton;
        public override int Theme => 16974121;

        public EnterCodeManuallyFragment() : base(Resource.Layout.fragment_enter_code_manually)
        {
        }

        /// <summary>
        /// Returns true for every action, so the default handling of any editor action, not just
        /// Search, is consumed.
        /// </summary>
        public bool OnEditorAction(TextView v, Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
        {
            if (actionId == Android.Views.InputMethods.ImeAction.Search)
            {
                DoSearch(v);
            }

            return true;
        }

        /// <summary>
        /// Clears the code when a press lands in the right drawable's area. If the field is null,
        /// the nullable arithmetic gives null and the comparison is false, so the touch passes
        /// through.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                // Check if editText's Drawable was clicked
                var rightEdgeOfEditText = _searchEditText?.Right;
                var leftEdgeOfDrawable = _searchEditText?.GetCompoundDrawables()[DrawableRight].Bounds.Width();

                // touchable area calculation
                var x = rightEdgeOfEditText - leftEdgeOfDrawable;

                var touchPointX = e.RawX;

                if (touchPointX >= x)
                {
                    if (v is TextView)
                    {
                        // Clearing the view model property relies on the Text binding to empty the
                        // field.
                        ViewModel.ProductCode = string.Empty;
                    }

                    // Consumes the press so the field does not also handle it; other touches
                    // return false and reach the field's normal handling.
                    return true;
                }
            }

            return false;
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog?.Window?.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            // Only one back action is held at a time; OnStop resets it to null so back presses
            // stop reaching this dialog once it is no longer started.
            BackPressedExtensions.BackPressedAction = ProcessBackPress;
        }

        public override void OnStop()
        {
            BackPressedExtensions.BackPressedAction = null;
            base.OnStop();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Resizes the activity while this dialog is showing so the layout shrinks above the
            // keyboard; OnPause switches it back to AdjustNothing.
            Activity?.Window?.SetSoftInputMode(SoftInput.AdjustResize);

            // Waits 100 ms before focusing and opening the keyboard.
            _searchEditText?.PostDelayed(() =>
            {
                _searchEditText.RequestFocus();
                Activity?.OpenKeyboard((View)_searchEditText);
            }, 100);
        }

        public override void OnPause()
        {
            base.OnPause();
            Activity?.Window?.SetSoftInputMode(Android.Views.SoftInput.AdjustNothing);
        }

        protected override void InitView()
        {
            base.InitView();

            _closeImageButton = View.FindViewById<ImageButton>(Resource.Id.close);
            _actionBarTitleTextView = View.FindViewById<TextView>(Resource.Id.actionBarTitle);
            _codeTypeToggleGroup = View.FindViewById<MaterialButtonToggleGroup>(Resource.Id.codeTypeToggleGroup);
            _descriptionTextView = View.FindViewById<TextView>(Resource.Id.description);
            _searchEditText = View.FindViewById<EditText>(Resource.Id.searchText);
            _searchButton = View.FindViewById<Button>(Resource.Id.searchButton);

            // Must follow the view lookups, since subscribing reads these fields and calls
            // WeakSubscribe on the buttons without a null check.
            SearchViewSubscribeToEvents();
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.IMvxFragmentView<EnterCodeManuallyViewModel>, EnterCodeManuallyViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(_closeImageButton).For(v => v.BindClick()).To(vm => vm.CloseCommand);
            bindingSet.Bind(_actionBarTitleTextView).For(v => v.BindText()).ToLocalizationId("SearchTitle");
            bindingSet.Bind(_codeTypeToggleGroup).For(v => v.BindItems()).To(vm => vm.TabTypes);
            // SelectedTabIndex drives both the checked toggle button and, through the converter
            // below, the field's input type.
            bindingSet.Bind(_codeTypeToggleGroup).For(v => v.BindCheckedButton()).To(vm => vm.SelectedTabIndex);
            bindingSet.Bind(_descriptionTextView).For(v => v.BindText()).To(vm => vm.Description);
            bindingSet.Bind(_searchEditText).For(v => v.Hint).To(vm => vm.Hint);
            bindingSet.Bind(_searchEditText).For(v => v.Text).To(vm => vm.ProductCode);
            bindingSet.Bind(_searchEditText).For(v => v.InputType).To(vm => vm.SelectedTabIndex).WithConversion<BarcodeTypeToInputTypeConverter>();
            bindingSet.Bind(_searchButton).For(v => v.BindClick()).To(vm => vm.SearchCommand);
            bindingSet.Bind(_searchButton).For(v => v.BindText()).ToLocalizationId("SearchTitle");
        }

        protected override void Dispose(bool disposing)
        {
            // Subscriptions are released only on explicit disposal, not when called from a
            // finalizer.
            if (disposing)
            {
                SearchViewUnsubscribeFromEvents();
            }

            base.Dispose(disposing);
        }
        #region Handling Soft Keyboard

        private void SearchViewSubscribeToEvents()
        {
            _searchEditText?.SetOnEditorActionListener(this);
            _searchEditText?.SetOnTouchListener(this);
            _onSearchButtonClickSubscription = _searchButton.WeakSubscribe(nameof(_searchButton.Click), OnSearchButtonClick);
            // Both buttons share the handler, so a click on either one closes the keyboard.
            _onCloseButtonClickSubscription = _closeImageButton.WeakSubscribe(nameof(_closeImageButton.Click), OnSearchButtonClick);
        }

        private void SearchViewUnsubscribeFromEvents()
        {
            _onSearchButtonClickSubscription?.Dispose();
            _onSearchButtonClickSubscription = null;
            _onCloseButtonClickSubscription?.Dispose();
            _onCloseButtonClickSubscription = null;
            _searchEditText?.SetOnEditorActionListener(null);
            _searchEditText?.SetOnTouchListener(null);
        }

        private void DoSearch(TextView textView)
        {
            // The field's text is passed to CanExecute but not to ExecuteAsync. When the command
            // cannot run, the keyboard stays open and nothing happens.
            if (ViewModel.SearchCommand.CanExecute(textView.Text))
            {
                Activity.CloseKeyboard();
                // The task is discarded, so this returns at once and the command's outcome is not
                // observed here.
                _ = ViewModel.SearchCommand.ExecuteAsync();
            }
        }

        private void OnSearchButtonClick(object sender, System.EventArgs e) => Activity.CloseKeyboard();

        #endregion
        #region Back Press Handling

        private void ProcessBackPress()
        {
            // The null-conditional skips the close when no view model is attached.
            ViewModel?.CloseCommand.Execute(null);
        }

        #endregion
    }
}
