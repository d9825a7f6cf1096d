/*
 * Shows the scan-based search screen for gathering an online order, and adds a counter of accepted
 * items on top of the base scan layout. InitView finds the counter view and makes it visible.
 * CreateBindings then binds that counter's text to the view model.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.ViewModel.OnlineOrders.Preview.Gathering;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;

namespace Assistant.Droid.Views.Activities.OnlineOrders.Details;

[MvxActivityPresentation]
[Activity(
    Theme = "@style/AppTheme",
    ScreenOrientation = ScreenOrientation.Portrait,
    WindowSoftInputMode = SoftInput.AdjustNothing)]
public class OnlineOrderGatherByScanActivity : BaseGenericSearchByScanActivity<OnlineOrderGatherBySearchViewModel>
{
    private TextView? _counterTextView;

    protected override void InitView()
    {
        base.InitView();
        _counterTextView = FindViewById<TextView>(Resource.Id.textView_accepted_count);

        // The null-forgiving operator means a layout without this id throws here instead of
        // leaving the counter silently missing.
        _counterTextView!.Visibility = ViewStates.Visible;
    }

    protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<OnlineOrderGatherBySearchViewModel>, OnlineOrderGatherBySearchViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // This binding needs InitView to have filled _counterTextView first; otherwise it would
        // bind a null view.
        bindingSet.Bind(_counterTextView).To(vm => vm.AcceptedCountStringPresentation);
    }
}
