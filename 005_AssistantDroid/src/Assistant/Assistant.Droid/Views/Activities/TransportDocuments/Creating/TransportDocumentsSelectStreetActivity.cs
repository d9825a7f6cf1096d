/*
 * Hosts the street-picking step of transport document creation on the shared title, search and
 * recycler layout, and mirrors the city screen step for step. InitView assigns the views and
 * styles the search field, and CreateBindings reads those fields, so InitView must come first.
 * Search text flows into the view model's search controller, Items fills the list, and a row tap
 * runs SelectStreetCommand. Both back paths end in CloseCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Assistant.Droid.ViewHolders.TransportDocuments.Creating;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Droid.Views.Controls;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;

namespace Assistant.Droid.Views.Activities.TransportDocuments.Creating;

[Activity(
	ScreenOrientation = ScreenOrientation.Portrait,
	Label = nameof(TransportDocumentsSelectStreetActivity)
	, MainLauncher = false)]
public class TransportDocumentsSelectStreetActivity
	: AssistantBaseActivity<TransportDocumentsSelectStreetViewModel>
{
	/// <summary>
	/// Each of these view fields stays null until InitView assigns it.
	/// </summary>
	private ImageButton _backButton;
	private TextView _titleTextView;
	private EditText _searchEditText;
	private EndlessRecyclerView _recyclerView;

	public TransportDocumentsSelectStreetActivity() : base(Resource.Layout.common_activity_title_search_recycler)
	{
	}

	/// <summary>
	/// The base back handling is skipped; CloseCommand runs with false and is not awaited, and a
	/// null ViewModel makes the back key do nothing.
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
		_recyclerView = FindViewById<EndlessRecyclerView>(Resource.Id.recycler_view);

		// The search drawable is fetched without a theme, tinted gray_1, then placed left of the
		// text with spacing100 padding between them.
		var searchIcon = AndroidX.Core.Content.Resources.ResourcesCompat.GetDrawable(
			Resources, Resource.Drawable.icon_search, null);

		searchIcon.SetTint((int)IntExtensions.GetColor(Resource.Color.gray_1));

		_searchEditText.CompoundDrawablePadding = IntExtensions
			.GetIntDimen(Resource.Dimension.spacing100);
		_searchEditText.SetCompoundDrawablesWithIntrinsicBounds(searchIcon, null, null, null);
	}

	protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<TransportDocumentsSelectStreetViewModel>, TransportDocumentsSelectStreetViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);
		bindingSet.Bind(_titleTextView).ToLocalizationId("TransportStreetTitle");
		bindingSet.Bind(_backButton).To(vm => vm.CloseCommand);

		// The search field is bound to SearchString so that filtering happens in the view model,
		// and its hint comes from the TransportStreetHint localization key.
		bindingSet.Bind(_searchEditText).To(vm => vm.SearchController.SearchString);
		bindingSet.Bind(_searchEditText).For(v => v.Hint).ToLocalizationId("TransportStreetHint");

		// Street rows use StreetItemViewHolder but share the item_city row layout, and Items is
		// bound as the adapter's source.
		bindingSet.Bind(_recyclerView.BindItem<RecyclerViewBindableAdapter, StreetItemViewModel, StreetItemViewHolder>(BindingContext, Resource.Layout.item_city))
			.For(v => v.ItemsSource).To(vm => vm.Items);
		bindingSet.Bind(_recyclerView).For(v => v.ItemClick).To(vm => vm.SelectStreetCommand);
	}
}
