/*
 * Lets the user pick a client location from a searchable list. InitView finds the controls and
 * hides the empty view's action button. CreateBindings feeds the search box into
 * SearchController.SearchString, shows Locations in the list, runs SelectLocationCommand when an
 * item is tapped, and shows the empty view while Locations.IsEmpty is true.
 */
using Android.Content.PM;
using Android.Widget;
using Android.Views;
using Assistant.Extensions;
using Assistant.ViewModel.Crm.ClientForm.Location;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using Assistant.Droid.Views.Activities.Abstract;
using RENRILIO.UI.Platforms.Droid.Adapters;
using Assistant.Droid.ViewHolders.Crm.ClientForm;
using Assistant.ViewModel.Crm.ClientForm.Items;
using Assistant.Droid.Views.Controls;
using SR = Assistant.Resources.Strings;

namespace Assistant.Droid.Views.Activities.Crm.ClientForm.Location;

[Android.App.Activity(Label = "SelectClientLocationActivity", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
public class SelectClientLocationActivity : AssistantBaseActivity<SelectClientLocationViewModel>
{
    private ImageButton _backImageButton;
    private TextView _titleTextView;
    private EditText _locationEditText;
    private MvxRecyclerView _recyclerView;
    private View _loadingViewLayout;
    private EmptyView _emptyView;

    public SelectClientLocationActivity()
        : base(Resource.Layout.activity_select_clientform_location)
    {
    }

    protected override void InitView()
    {
        base.InitView();

        _backImageButton = FindViewById<ImageButton>(Resource.Id.backButton);
        _titleTextView = FindViewById<TextView>(Resource.Id.locationTitleTextView);
        _locationEditText = FindViewById<EditText>(Resource.Id.locationEditText);
        _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
        _loadingViewLayout = FindViewById<View>(LoadingViewLayoutId.Value);
        _emptyView = FindViewById<EmptyView>(Resource.Id.emptyView);

        // Hidden in code rather than by a binding, so the empty state shows only its title;
        // nothing below turns the button back on.
        _emptyView.ActionButton.Visibility = ViewStates.Gone;
    }

    protected override void CreateBindings(
        MvxFluentBindingDescriptionSet<IMvxAndroidView<SelectClientLocationViewModel>, SelectClientLocationViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet.Bind(_backImageButton)
            .For(v => v.BindClick())
            .To(vm => vm.CloseCommand);

        bindingSet.Bind(_titleTextView)
            .ToLocalizationId(nameof(SR.CrmClientLocation));

        // Locations are shown as ClientLocationItemViewModel items through
        // ClientLocationViewHolder and item_clientform_location_select, the single item type
        // registered here.
        bindingSet.Bind(_recyclerView
                .BindItem<RecyclerViewBindableAdapter, ClientLocationItemViewModel, ClientLocationViewHolder>(BindingContext, Resource.Layout.item_clientform_location_select))
            .For(v => v.ItemsSource)
            .To(vm => vm.Locations);

        // The tapped item is handed to SelectLocationCommand as its parameter.
        bindingSet.Bind(_recyclerView)
            .For(v => v.ItemClick)
            .To(vm => vm.SelectLocationCommand);

        bindingSet.Bind(_emptyView)
            .For(v => v.Title)
            .ToLocalizationId(nameof(SR.CrmClientLocationEmpty));

        // Visibility follows Locations.IsEmpty, so the empty view appears when the list has no
        // locations and disappears once it has some again.
        bindingSet.Bind(_emptyView)
            .For(v => v.BindVisible())
            .To(vm => vm.Locations.IsEmpty);

        // Binds the search box text to SearchString on the view model's search controller.
        bindingSet.Bind(_locationEditText)
            .For(v => v.Text)
            .To(vm => vm.SearchController.SearchString);
    }
}
