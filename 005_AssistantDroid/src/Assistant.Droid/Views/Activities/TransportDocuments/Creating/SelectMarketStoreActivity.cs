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

/// <summary>
/// Locked to portrait, so the activity is not recreated by rotation while a search is being typed.
/// </summary>
[Activity(Label = "SelectMarketStoreActivity", ScreenOrientation = ScreenOrientation.Portrait)]
public class SelectMarketStoreActivity : AssistantBaseActivity<SelectMarketStoreViewModel>
{
    private ImageButton _backButton;
    private TextView _titleTextView;
    private EditText _searchEditText;
    private EndlessRecyclerView _recyclerView;
    
    public SelectMarketStoreActivity() : base(2131492912)
    {
    }

    /// <summary>
    /// Base is not called, so the system back press never finishes the activity by itself. Closing
    /// goes through CloseCommand, the same command the back button runs. With no ViewModel, back
    /// does nothing, and the returned task is not awaited.
    /// </summary>
    public override void OnBackPressed()
    {
        ViewModel?.CloseCommand.ExecuteAsync(false);
    }

    protected override void InitView()
    {
        base.InitView();
        
        _backButton = FindViewById<ImageButton>(2131296395);
        _titleTextView = FindViewById<TextView>(2131297205);
        _searchEditText = FindViewById<EditText>(2131297288);
        _recyclerView = FindViewById<EndlessRecyclerView>(2131297069);
        
        // The tinted icon sits at the start of the search field at its intrinsic size. The padding
        // set below separates it from the text.
        var drawable = ResourcesCompat.GetDrawable(Resources, 2131165489, null);
        drawable.SetTint(2131034147.GetColor());
        
        _searchEditText.CompoundDrawablePadding = 2131100499.GetIntDimen();
        _searchEditText.SetCompoundDrawablesWithIntrinsicBounds(drawable, null, null, null);
    }

    protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<SelectMarketStoreViewModel>, SelectMarketStoreViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet.Bind(_titleTextView)
            .ToLocalizationId(nameof(Strings.SelectMarketStoreTitle));
        bindingSet.Bind(_backButton)
            .To(vm => vm.CloseCommand);
        // Text and Hint are two separate bindings on the same field; only the text follows
        // SearchQuery.
        bindingSet.Bind(_searchEditText)
            .To(vm => vm.SearchQuery);
        bindingSet.Bind(_searchEditText).For(v => v.Hint)
            .ToLocalizationId(nameof(Strings.SearchTitle));

        bindingSet.Bind(_recyclerView
                .BindItem<RecyclerViewBindableAdapter, MarketStoreItemViewModel, MarketStoreViewHolder>(BindingContext, 2131493058))
            .For(v => v.ItemsSource)
            .To(vm => vm.Items);
        // Tapping a row runs SelectStoreCommand. The rows come from Items through the adapter
        // registered above.
        bindingSet.Bind(_recyclerView).For(v => v.ItemClick)
            .To(vm => vm.SelectStoreCommand);
    }
}
