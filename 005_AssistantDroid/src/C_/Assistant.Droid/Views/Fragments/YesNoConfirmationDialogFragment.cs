/*
 * Shows a yes/no confirmation dialog with a question text and yes, no and close buttons. InitView
 * looks up these views, and CreateBindings attaches them to the view model's question text and
 * commands. The button labels come from localization ids rather than from the view model.
 */
using System;
using Android.App;
using Android.Runtime;
using Android.Widget;
using Assistant.Extensions;
using Assistant.ViewModel;
using RENRILIO.UI.Platforms.Droid.Views.Fragments;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Assistant.Droid.Views.Fragments
{
    [MvxDialogFragmentPresentation]
    [Register(nameof(YesNoConfirmationDialogFragment))]
    public class YesNoConfirmationDialogFragment : BaseDialogFragment<YesNoConfirmationDialogViewModel>
    {
        private Button positiveButton;
        private Button negativeButton;
        private ImageButton closeButton;
        private TextView confirmationQuestionTextView;

        public YesNoConfirmationDialogFragment()
            : base(Resource.Layout.fragment_yesno_confirmation_dialog)
        {

        }

        /// <summary>
        /// Constructor used by the Xamarin.Android runtime to wrap an existing Java instance of
        /// this fragment.
        /// </summary>
        public YesNoConfirmationDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// A translucent theme with no title bar, so the dialog draws over the current screen
        /// without a title.
        /// </summary>
        public override int Theme => Android.Resource.Style.ThemeTranslucentNoTitleBar;

        protected override void CreateBindings(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.IMvxFragmentView<YesNoConfirmationDialogViewModel>, YesNoConfirmationDialogViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(positiveButton).To(vm => vm.PositiveCommand);
            bindingSet.Bind(positiveButton).For(v => v.BindText()).ToLocalizationId("YesTitle");

            bindingSet.Bind(negativeButton).To(vm => vm.NegativeCommand);
            bindingSet.Bind(negativeButton).For(v => v.BindText()).ToLocalizationId("NoTitle");

            // Closing the dialog runs the same command as "No", so dismissing it counts as a
            // negative answer.
            bindingSet.Bind(closeButton).To(vm => vm.NegativeCommand);

            bindingSet.Bind(confirmationQuestionTextView).To(vm => vm.QuestionText);
        }

        protected override void InitView()
        {
            base.InitView();

            InitConfirmationQuestionTextView();
            InitButtons();
        }

        private void InitConfirmationQuestionTextView()
        {
            // These fields are assigned here and then read by the bindings in CreateBindings.
            confirmationQuestionTextView = View.FindViewById<TextView>(Resource.Id.confirmation_textview);
        }

        private void InitButtons()
        {
            positiveButton = View.FindViewById<Button>(Resource.Id.yes_button);
            negativeButton = View.FindViewById<Button>(Resource.Id.no_button);
            closeButton = View.FindViewById<ImageButton>(Resource.Id.close_button);
        }
    }
}
