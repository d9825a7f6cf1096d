/*
 * Shows the goods of a WDC together with weight and volume totals and a save button. InitView
 * finds the header, list, totals and button, then sets up the list the same way the creation
 * screen does. CreateBindings connects these views to TransportDocumentsEditWdcsViewModel: Goods
 * fills the list, TotalWeight and TotalVolume fill the totals, the save button runs
 * SaveChangesCommand and the back button runs CloseCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Extensions;
using Assistant.Droid.Decorators;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.TransportDocuments.Creating;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.UI.Platforms.Droid;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views;
using Assistant.Resources;

namespace Assistant.Droid.Views.Activities.TransportDocuments.Creating;

/// <summary>
/// AdjustResize shrinks the window when the soft keyboard opens, which keeps the list, totals and
/// save button reachable above it.
/// </summary>
[Activity(Label = "TransportDocumentEditWdcActivity", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
public class TransportDocumentEditWdcActivity : AssistantBaseActivity<TransportDocumentsEditWdcsViewModel>
{
    private ImageButton _backButton;
    private TextView _titleTextView;
    private MvxRecyclerView _recyclerView;
    private TextView _weightTitleTextView;
    private TextView _weightTextView;
    private TextView _volumeTitleTextView;
    private TextView _volumeTextView;
    private MaterialButton _saveButton;

    public TransportDocumentEditWdcActivity() : base(Resource.Layout.activity_transport_document_edit_wdc)
    {
    }

    protected override void InitView()
    {
        base.InitView();

        _backButton = FindViewById<ImageButton>(Resource.Id.backButton);
        _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
        _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
        _weightTitleTextView = FindViewById<TextView>(Resource.Id.weightTitleTextView);
        _weightTextView = FindViewById<TextView>(Resource.Id.weightTextView);
        _volumeTitleTextView = FindViewById<TextView>(Resource.Id.volumeTitleTextView);
        _volumeTextView = FindViewById<TextView>(Resource.Id.volumeTextView);
        _saveButton = FindViewById<MaterialButton>(Resource.Id.saveButton);

        // Must follow the lookup of the list view, because SetupRecyclerView uses it.
        SetupRecyclerView();
    }

    protected override void CreateBindings(
        MvxFluentBindingDescriptionSet<IMvxAndroidView<TransportDocumentsEditWdcsViewModel>,
            TransportDocumentsEditWdcsViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet.Bind(_titleTextView).ToLocalizationId(nameof(Strings.WdcDetailsTitle));
        bindingSet.Bind(_backButton).To(vm => vm.CloseCommand);

        bindingSet.Bind(_weightTitleTextView).ToLocalizationId(nameof(Strings.WdcWeightTitle));
        // The totals are bound straight to Text, so the shown values follow the view model
        // whenever they change.
        bindingSet.Bind(_weightTextView).To(vm => vm.TotalWeight);
        bindingSet.Bind(_volumeTitleTextView).ToLocalizationId(nameof(Strings.WdcVolumeTitle));
        bindingSet.Bind(_volumeTextView).To(vm => vm.TotalVolume);
        
        // Only one item type is registered: each Goods entry is a WdcGoodItemViewModel drawn with
        // wdc_good_item by WdcGoodViewHolder.
        bindingSet.Bind(_recyclerView
                .BindItem<RecyclerViewBindableAdapter, WdcGoodItemViewModel, WdcGoodViewHolder>(BindingContext,
                    Resource.Layout.wdc_good_item))
            .For(v => v.ItemsSource).To(vm => vm.Goods);
        
        // The caption is the fixed localized save title, unlike the creation screen's caption,
        // which follows the view model.
        bindingSet.Bind(_saveButton).For(v => v.Text).ToLocalizationId(nameof(Strings.SaveTitle));
        bindingSet.Bind(_saveButton).To(vm => vm.SaveChangesCommand);
    }
    
    private void SetupRecyclerView()
    {
        // The top padding and the decoration spacing share one dimension, matching the list on the
        // creation screen.
        var verticalPadding = Resource.Dimension.list_vertical_padding.GetIntDimen();
        _recyclerView.SetPadding(0, verticalPadding, 0, 0);

        var layoutManager = new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);
        _recyclerView.SetLayoutManager(layoutManager);
        var itemDecoration = new RecyclerItemDecoration(0, 0, 0, verticalPadding);
        _recyclerView.AddItemDecoration(itemDecoration);
    }
}
