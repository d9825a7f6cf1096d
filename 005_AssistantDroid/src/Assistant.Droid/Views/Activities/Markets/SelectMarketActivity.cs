/*
 * Lets the user search for a market and pick one from a list. The search field is bound two-way to
 * the view model's query, and the list is filled from MarketItemsCollection through a bindable
 * adapter. Tapping an item or the select button runs the view model's commands. The activity
 * listens for editor actions on the search field so that the Search key closes the keyboard, and
 * it removes that listener on dispose.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Assistant.Droid.LayoutManagers;
using Assistant.ViewModel.Markets;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Button = Android.Widget.Button;
using EditText = Android.Widget.EditText;
using ImageButton = Android.Widget.ImageButton;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Binding.BindingContext;
using RENRILIO.UI.Platforms.Droid.Adapters;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Droid.ViewHolders;
using Assistant.Extensions;
using Android.Runtime;

namespace Assistant.Droid.Views.Activities.Markets
{
    [MvxActivityPresentation]
    [Activity(
        Theme = "@style/AppTheme",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class SelectMarketActivity : AssistantBaseActivity<SelectMarketViewModel>, TextView.IOnEditorActionListener
    {
        private ImageButton _backImageButton;
        private Button _selectMarketButton;
        private EditText _searchView;
        private MvxRecyclerView _recyclerView;
        private TextView _titleTextView;

        public SelectMarketActivity() : base(Resource.Layout.activity_select_market)
        {
        }

        /// <summary>
        /// Returns true for every action, so the editor event always counts as handled, but only
        /// the Search action closes the keyboard.
        /// </summary>
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            if (actionId == ImeAction.Search)
            {
                this.CloseKeyboard();
            }

            return true;
        }

        protected override void InitView()
        {
            base.InitView();
            _backImageButton = FindViewById<ImageButton>(Resource.Id.arrowBackImageButton);
            _selectMarketButton = FindViewById<Button>(Resource.Id.selectMarketButton);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _searchView = FindViewById<EditText>(Resource.Id.searchView);
            _searchView.SetOnEditorActionListener(this);
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.reportsRecyclerView);
            InitRecyclerView();
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<SelectMarketViewModel>, SelectMarketViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet.Bind(_backImageButton).To(vm => vm.CloseCommand);
            bindingSet.Bind(_backImageButton).For(v => v.BindVisible()).To(vm => vm.IsBackEnabled);

            bindingSet.Bind(_selectMarketButton).To(vm => vm.SaveMarketCommand);
            bindingSet.Bind(_selectMarketButton).For(v => v.BindText()).ToLocalizationId(nameof(Resource.String.SelectTitle));

            // BindItem sets up the adapter with MarketViewHolder and the list_item_market layout,
            // and that adapter's ItemsSource is bound to the collection. The ItemClick binding
            // below reads _recyclerView.Adapter, so it relies on this call having set the adapter
            // first.
            bindingSet.Bind(_recyclerView
                .BindItem<RecyclerViewBindableAdapter, MarketItemViewModel, MarketViewHolder>(BindingContext, Resource.Layout.list_item_market))
                .For(v => v.ItemsSource)
                .To(vm => vm.MarketItemsCollection);

            // TwoWay, so typing updates SearchQuery, and changes the view model makes to
            // SearchQuery show up in the field.
            bindingSet.Bind(_searchView).For(v => v.Text)
                .To(vm => vm.SearchQuery)
                .TwoWay();

            bindingSet.Bind(_searchView).For(v => v.Hint).ToLocalizationId(nameof(Resource.String.SelectYourLorvetixDescriptionText));

            bindingSet.Bind(_recyclerView.Adapter)
                .For(v => v.ItemClick)
                .To(vm => vm.SelectMarketCommand);

            bindingSet.Bind(_titleTextView).For(v => v.BindText()).ToLocalizationId(nameof(Resource.String.SelectYourLorvetixText));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the activity as the field's editor listener during disposal. The ?.
                // skips this if the field was never found.
                _searchView?.SetOnEditorActionListener(null);
            }

            base.Dispose(disposing);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Moves focus to the list on every resume, so focus does not stay on the search field.
            _recyclerView.RequestFocus();
        }

        private void InitRecyclerView()
        {
            // HasFixedSize lets the RecyclerView skip resizing itself when items change, and
            // nested scrolling is turned off for the list.
            _recyclerView.HasFixedSize = true;
            _recyclerView.NestedScrollingEnabled = false;
            SetLayoutManager();
        }

        private void SetLayoutManager()
        {
            var layoutManager = new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);
            _recyclerView.SetLayoutManager(layoutManager);
        }
    }
}
