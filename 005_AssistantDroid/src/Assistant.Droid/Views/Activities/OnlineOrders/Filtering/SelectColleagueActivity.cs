/*
 * Runs a portrait-only MvvmCross screen for choosing a colleague from a searchable list. InitView
 * looks up the layout's controls, makes this activity the search field's editor-action listener
 * and sets up the recycler view. CreateBindings then wires those stored controls to the view
 * model, so it depends on the fields InitView fills. Search text flows two-way into SearchQuery,
 * tapping an item runs SelectCommand, the select button runs SaveCommand, and the back button runs
 * CloseCommand and shows only while IsBackEnabled is true.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Assistant.Droid.ViewHolders.OnlineOrders.Filtering;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.OnlineOrders.Filtering;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using LayoutManagers = Assistant.Droid.LayoutManagers;
using AndroidViewExtensions = RENRILIO.UI.Platforms.Droid.Extensions.ViewExtensions;

namespace Assistant.Droid.Views.Activities.OnlineOrders.Filtering
{
    [MvxActivityPresentation]
    [Activity(Theme = "@style/AppTheme",
         ScreenOrientation = ScreenOrientation.Portrait,
         WindowSoftInputMode = SoftInput.AdjustResize)]
    public class SelectColleagueActivity : AssistantBaseActivity<SelectColleagueViewModel> , TextView.IOnEditorActionListener
    {
        private ImageButton _backImageButton;
        private Button _selectColleagueButton;
        private EditText _searchView;
        private MvxRecyclerView _recyclerView;
        private TextView _titleTextView;

        public SelectColleagueActivity() : base(Resource.Layout.activity_select_colleague)
        {
        }

        /// <summary>
        /// Returning true for every action marks it as handled, so the field's default IME
        /// behaviour never runs; only the Search action also hides the keyboard.
        /// </summary>
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            if (actionId == ImeAction.Search) this.CloseKeyboard();

            return true;
        }

        protected override void InitView()
        {
            base.InitView();

            _backImageButton = FindViewById<ImageButton>(Resource.Id.backImageButton);
            _selectColleagueButton = FindViewById<Button>(Resource.Id.selectColleague_button);
            _titleTextView = FindViewById<TextView>(Resource.Id.title_textView);
            _searchView = FindViewById<EditText>(Resource.Id.searchView_editText);
            // Routes the keyboard's action key to OnEditorAction; Dispose removes this listener
            // again.
            _searchView.SetOnEditorActionListener(this);
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);

            InitRecyclerView();
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<SelectColleagueViewModel>, SelectColleagueViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(_backImageButton).To(vm => vm.CloseCommand);
            bindingSet.Bind(_backImageButton).For(v => v.BindVisible()).To(vm => vm.IsBackEnabled);
            bindingSet.Bind(_selectColleagueButton).To(vm => vm.SaveCommand);
            bindingSet.Bind(_selectColleagueButton).For(v => v.BindText()).ToLocalizationId("SelectTitle");
            bindingSet.Bind(_recyclerView.BindItem<RecyclerViewBindableAdapter, ColleagueItemViewModel, ColleagueViewHolder>(BindingContext, Resource.Layout.item_colleague))
                             .For(v => v.ItemsSource).To(vm => vm.ItemsCollection);
            // Two-way, so typing writes SearchQuery and a change to SearchQuery in the view model
            // rewrites the field's text.
            bindingSet.Bind(_searchView).For(v => v.Text).To(vm => vm.SearchQuery).TwoWay();
            bindingSet.Bind(_searchView).For(v => v.Hint).ToLocalizationId("SelectYourColleagueDescriptionText");
            // Reads _recyclerView.Adapter at this point, so it stays after the item binding above.
            bindingSet.Bind(_recyclerView.Adapter).For(v => v.ItemClick).To(vm => vm.SelectCommand);
            bindingSet.Bind(_titleTextView).For(v => v.BindText()).ToLocalizationId("ColleagueString");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check covers disposal before InitView has assigned the field; clearing
                // the listener drops the field's reference back to this activity.
                _searchView?.SetOnEditorActionListener(null);
            }

            base.Dispose(disposing);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Moves focus to the list each time the screen resumes, so the search field does not
            // hold focus on return.
            _recyclerView.RequestFocus();
        }

        private void InitRecyclerView()
        {
            // Fixed size lets the list skip relayout of itself when items change, and disabled
            // nested scrolling keeps it from passing scroll to a parent.
            _recyclerView.HasFixedSize = true;
            _recyclerView.NestedScrollingEnabled = false;

            SetLayoutManager();
        }

        private void SetLayoutManager()
        {
            var linerLayoutManager = new LayoutManagers.DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);
            _recyclerView.SetLayoutManager(linerLayoutManager);
        }
    }
}
