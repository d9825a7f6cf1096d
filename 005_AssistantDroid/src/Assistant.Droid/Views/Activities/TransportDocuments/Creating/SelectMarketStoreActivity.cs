/*
 * Shows a searchable list of market stores and hands every interaction to
 * SelectMarketStoreViewModel. InitView finds the header, search field and list, and adds a tinted
 * icon to the search field. CreateBindings then wires these views to the view model: typed text
 * feeds SearchQuery, Items fills the list, and a row tap runs SelectStoreCommand. The back button
 * and the system back key both go through CloseCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Assistant.Droid.Extensions;
using Assistant.Droid.ViewHolders.TradeDocuments;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Droid.Views.Controls;
using Assistant.Extensions;
using Assistant.ViewModel.Cart.Checkout;
using RENRILIO.UI.Platforms.Droid;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views;
using AndroidX.Core.Content.Resources;
using RENRILIO.ViewModel;
using Assistant.Resources;

namespace Assistant.Droid.Views.Activities.TransportDocuments.Creating;

[Activity(Label = "SelectMarketStoreActivity", ScreenOrientation = ScreenOrientation.Portrait)]
public class SelectMarketStoreActivity : AssistantBaseActivity<SelectMarketStoreViewModel>
{
    private ImageButton _backButton;
    private TextView _titleTextView;
    private EditText _searchEditText;
    private EndlessRecyclerView _recyclerView;
    
    public SelectMarketStoreActivity() : base(Resource.Layout.activity_select_market_store)
    {
    }

    /// <summary>
    /// The base method is not called, so the back key does not finish the activity directly.
    /// Closing is left to CloseCommand, run with false, and the press is ignored while ViewModel is
    /// null.
    /// </summary>
    public override void OnBackPressed()
    {
        ViewModel?.CloseCommand.ExecuteAsync(false);
    }

    protected override void InitView()
    {
        base.InitView();
        
        _backButton = FindViewById<ImageButton>(Resource.Id.back_button);
        _titleTextView = FindViewById<TextView>(Resource.Id.title);
        _searchEditText = FindViewById<EditText>(Resource.Id.search_text);
        _recyclerView = FindViewById<EndlessRecyclerView>(Resource.Id.recyclerView);
        
        // Null as the theme argument resolves the drawable without a theme.
        var drawable = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.icon_search, null);
        // SetTint needs a colour value, so the colour resource id is resolved through GetColor
        // first.
        drawable.SetTint(Resource.Color.gray_1.GetColor());
        
        _searchEditText.CompoundDrawablePadding = Resource.Dimension.spacing100.GetIntDimen();
        // Only the left slot is filled, and the icon keeps its intrinsic size.
        _searchEditText.SetCompoundDrawablesWithIntrinsicBounds(drawable, null, null, null);
    }

    protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<SelectMarketStoreViewModel>, SelectMarketStoreViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet.Bind(_titleTextView)
            .ToLocalizationId(nameof(Strings.SelectMarketStoreTitle));
        bindingSet.Bind(_backButton)
            .To(vm => vm.CloseCommand);
        // EditText binds its text by default, so each edit updates SearchQuery.
        bindingSet.Bind(_searchEditText)
            .To(vm => vm.SearchQuery);
        bindingSet.Bind(_searchEditText).For(v => v.Hint)
            .ToLocalizationId(nameof(Strings.SearchTitle));

        bindingSet.Bind(_recyclerView
                .BindItem<RecyclerViewBindableAdapter, MarketStoreItemViewModel, MarketStoreViewHolder>(BindingContext, Resource.Layout.item_market_store))
            .For(v => v.ItemsSource)
            .To(vm => vm.Items);
        // MvvmCross passes the tapped item to SelectStoreCommand as its parameter.
        bindingSet.Bind(_recyclerView).For(v => v.ItemClick)
            .To(vm => vm.SelectStoreCommand);
    }
}
