/*
 * Specialises the removable-items fragment for a scan-history screen. InitView finds the empty
 * view and its scan button, the title bar buttons, the bottom app bar and the selected-count text.
 * CreateBindings then ties them to the view model's select, close and delete-all commands and to
 * localized strings. Clicks on bottom app bar menu items are routed through OnMenuItemClick into
 * OnOptionsItemSelected. UnsubscribeFromEvents detaches those menu listeners before the base
 * cleanup.
 */
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using Assistant.Droid.Adapters;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using Google.Android.Material.BottomAppBar;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using Android.Widget;
using Android.OS;

namespace Assistant.Droid.Views.Fragments.Abstract;

public abstract class RemovableItemsScanHistoryBaseFragment<TViewModel, TItemViewModel, TRemovableItemViewModel> : RemovableItemsFragment<TViewModel, TItemViewModel, TRemovableItemViewModel>,
                                                                                                                    IMenuItemOnMenuItemClickListener
                                                                                                                        where TViewModel : ChildWithRemovableItemsViewModel<TItemViewModel, TRemovableItemViewModel>
                                                                                                                        where TItemViewModel : RENRILIO.ViewModel.MvxItemViewModel
                                                                                                                        where TRemovableItemViewModel : IRemovableItemViewModel
{
    private TextView _emptyViewTitleTextView;

    private ImageButton _backButtonImageButton;

    private TextView _supportActionBarTitleTextView;

    private Button _scanButton;

    protected RemovableItemsScanHistoryBaseFragment(int fragmentLayoutId) : base(fragmentLayoutId)
    {

    }

    protected ImageButton RemoveAllButton { get; private set; }

    protected ConstraintLayout EmptyView { get; private set; }

    protected ImageButton BackButtonFromMenuImageButton { get; private set; }

    protected BottomAppBar BottomAppBar { get; private set; }

    protected TextView SelectedItemsCountTextView { get; private set; }

    protected override void UnsubscribeFromEvents()
    {
        // When the bottom app bar was never found there are no menu listeners to clear.
        if (BottomAppBar is null)
        {
            return;
        }

        var menu = BottomAppBar.Menu;

        var menuSize = menu.Size();

        for (int index = 0; index < menuSize; index++)
        {
            var item = menu.GetItem(index);

            // Clearing the listener stops menu items from keeping a reference to this fragment.
            item?.SetOnMenuItemClickListener(null);
        }

        base.UnsubscribeFromEvents();
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // Lets the fragment take part in the options menu, whose OnOptionsItemSelected also
        // receives bottom bar clicks.
        HasOptionsMenu = true;
    }

    protected override void CreateBindings(MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.IMvxFragmentView<TViewModel>, TViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // The list adapter's item clicks select an item through the view model.
        bindingSet.Bind(RecyclerView.Adapter).For(v => v.ItemClick)
                                             .To(vm => vm.SelectItemCommand);

        // The back button and the empty-view scan button both run CloseCommand.
        bindingSet.Bind(_backButtonImageButton).To(vm => vm.CloseCommand);

        bindingSet.Bind(_scanButton).To(vm => vm.CloseCommand);

        bindingSet.Bind(RemoveAllButton).To(vm => vm.DeleteAllCommand);

        // Button and label texts come from localization ids and are not set in the layout.
        bindingSet.Bind(_scanButton).For(v => v.BindText())
                                    .ToLocalizationId(nameof(Strings.ScanText));

        bindingSet.Bind(_emptyViewTitleTextView).For(v => v.BindText())
                                                .ToLocalizationId(nameof(Strings.ListIsEmptyText));

        bindingSet.Bind(_supportActionBarTitleTextView).For(v => v.BindText())
                                                       .ToLocalizationId(nameof(Strings.ScanHistoryTitle));
    }

    public bool OnMenuItemClick(IMenuItem item)
    {
        // Bottom bar items and the options menu share one handler, so subclasses override
        // OnOptionsItemSelected only.
        return OnOptionsItemSelected(item);
    }

    protected override void InitView()
    {
        base.InitView();

        // Each step looks up ids in View, so the layout must contain them all; the fields set here
        // are the targets used by CreateBindings.
        InitEmptyView();
        InitEmptyViewTitleTextView();
        InitSupportActionBar();
        InitBottomAppBar();
        InitSelectedItemsCountTextView();
    }

    private void InitEmptyView()
    {
        EmptyView = View.FindViewById<ConstraintLayout>(Resource.Id.emptyView);

        _scanButton = View.FindViewById<Button>(Resource.Id.scanButton);
    }

    private void InitEmptyViewTitleTextView()
    {
        _emptyViewTitleTextView = View.FindViewById<TextView>(Resource.Id.scanHistoryEmptyViewTitleTextView);
    }

    private void InitSupportActionBar()
    {
        _backButtonImageButton = View.FindViewById<ImageButton>(Resource.Id.backButton);
        BackButtonFromMenuImageButton = View.FindViewById<ImageButton>(Resource.Id.backButtonFromMenu);
        _supportActionBarTitleTextView = View.FindViewById<TextView>(Resource.Id.titleTextView);
        RemoveAllButton = View.FindViewById<ImageButton>(Resource.Id.removeAllButton);
    }

    private void InitSelectedItemsCountTextView()
    {
        SelectedItemsCountTextView = View.FindViewById<TextView>(Resource.Id.selectedItemsCountTextView);
    }

    private void InitBottomAppBar()
    {
        BottomAppBar = View.FindViewById<BottomAppBar>(Resource.Id.bottomAppBar);

        var menu = BottomAppBar.Menu;

        var menuSize = menu.Size();

        // Only items in the menu at this point get the listener; items added later are not
        // covered.
        for (int index = 0; index < menuSize; index++)
        {
            var item = menu.GetItem(index);

            item.SetOnMenuItemClickListener(this);
        }
    }
}
