/*
 * Base details screen that shows child pages of a carousel view model in a lockable view pager
 * under a row of toggle-button tabs. It always uses the shared details layout. The tabs take their
 * titles from CarouselTabsTitles. Both the checked tab and the pager's current item are bound to
 * the view model's PageIndex, so PageIndex is the single place where the active page is held. The
 * back button and title view are exposed to subclasses.
 */
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.ViewModel.Abstract;
using RENRILIO.UI.Platforms.Droid.Views.Controls;
using Google.Android.Material.Button;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;

namespace Assistant.Droid.Views.Activities.Abstract;

public abstract class PagerDetailsBaseActivity<TViewModel, TChildViewModel, TArgs>
    : AssistantBaseActivity<TViewModel>
    where TViewModel : CarouselViewModel<TChildViewModel, TArgs>
    where TChildViewModel : ChildViewModel
    where TArgs : class
{
    private LockableViewPager _viewPager;
    private MaterialButtonToggleGroup _carouselTabsToggleGroup;

    /// <summary>
    /// Protected so subclasses can use them. The title is found here but not bound, so subclasses
    /// set its text.
    /// </summary>
    protected ImageButton BackButton;
    protected TextView TitleTextView;

    protected PagerDetailsBaseActivity()
        : base(Resource.Layout.details_base_layout)
    {
    }

    protected override void InitView()
    {
        base.InitView();

        TitleTextView = FindViewById<TextView>(Resource.Id.toolbarTitle);
        BackButton = FindViewById<ImageButton>(Resource.Id.closeButton);

        _viewPager = FindViewById<LockableViewPager>(Resource.Id.pager);
        _carouselTabsToggleGroup = FindViewById<MaterialButtonToggleGroup>(Resource.Id.carouselTabsToggleGroup);
            
        InitViewPager();
    }

    protected override void CreateBindings(
        MvxFluentBindingDescriptionSet<IMvxAndroidView<TViewModel>, TViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
            
        // No For is given, so the back button uses the binding library's default target for this
        // view type.
        bindingSet
            .Bind(BackButton)
            .To(vm => vm.CloseCommand);
        
        bindingSet
            .Bind(_carouselTabsToggleGroup)
            .For(v => v.BindItems())
            .To(vm => vm.CarouselTabsTitles);
        
        bindingSet
            .Bind(_carouselTabsToggleGroup)
            .For(v => v.BindCheckedButton())
            .To(vm => vm.PageIndex);
        
        bindingSet
            .Bind(_viewPager)
            .For(v => v.CurrentItem)
            .To(vm => vm.PageIndex);
    }

    private void InitViewPager()
    {
        // Returns early if the layout has no pager, leaving the default offscreen limit.
        if (_viewPager is null)
        {
            return;
        }

        // Keeps up to three pages on each side of the current one alive. On page 0, for example,
        // pages 1 to 3 stay created.
        _viewPager.OffscreenPageLimit = 3;
    }
}
