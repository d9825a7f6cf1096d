/*
 * Shows the screen explaining that camera permission was denied, inside the scan screen's camera
 * layout, with a button that opens the app settings. InitView finds the title, explanation and
 * button views in the inflated layout. CreateBindings then binds them to the view model's texts,
 * its settings command and a localized button title. The bindings rely on those fields already
 * being set.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Views.Fragments.Scan;
using Assistant.Extensions;
using Assistant.ViewModel.Denied;
using RENRILIO.UI.Platforms.Droid.Views.Fragments;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Assistant.Droid.Views.Fragments
{
    /// <summary>
    /// AddFragment = false replaces whatever fills camera_constraint_layout in ScanFragment.
    /// AddToBackStack lets Back return to the previous fragment there.
    /// </summary>
    [MvxFragmentPresentation(
        FragmentHostViewType = typeof(ScanFragment),
        FragmentContentId = Resource.Id.camera_constraint_layout,
        AddToBackStack = true,
        AddFragment = false)]
    [Register(nameof(CameraPermissionDeniedFragment))]
    public class CameraPermissionDeniedFragment : BaseFragment<CameraPermissionDeniedViewModel>
    {
        private Button goToSettingsButton;
        private TextView permissionTitleTextView;
        private TextView whyWeNeedPermissionTextView;

        public CameraPermissionDeniedFragment() : base(Resource.Layout.CameraPermissionDeniedFragment)
        {
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.IMvxFragmentView<CameraPermissionDeniedViewModel>, CameraPermissionDeniedViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(permissionTitleTextView).To(vm => vm.PermissionTitleText);
            bindingSet.Bind(whyWeNeedPermissionTextView).To(vm => vm.WhyWeNeedPermissionText);
            bindingSet.Bind(goToSettingsButton).To(vm => vm.OpenAppSettingsCommand);
            // The button carries two bindings, one from the view model's command and one from the
            // GoToSettingsTitle localization id for its text.
            bindingSet.Bind(goToSettingsButton).ToLocalizationId("GoToSettingsTitle");
        }

        protected override void InitView()
        {
            base.InitView();

            InitTextViews();
            InitButtons();
        }

        private void InitButtons()
        {
            // FindViewById returns null if the layout has no view with this id. In that case the
            // button binding has no target.
            goToSettingsButton = View.FindViewById<Button>(Resource.Id.go_to_settings_button);
        }

        private void InitTextViews()
        {
            permissionTitleTextView = View.FindViewById<TextView>(Resource.Id.title_text_view);
            whyWeNeedPermissionTextView = View.FindViewById<TextView>(Resource.Id.why_we_need_permission_text_view);
        }
    }
}
