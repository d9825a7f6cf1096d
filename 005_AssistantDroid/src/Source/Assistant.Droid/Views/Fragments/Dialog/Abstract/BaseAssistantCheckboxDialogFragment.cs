/*
 * Specialises the shared assistant dialog into one with a checkbox and two buttons, and wires
 * every widget it uses to a BaseSelectablePropertyDialogViewModel. The one-argument form fixes the
 * navigation parameter to bool, and the two-argument form takes any parameter type and fixes the
 * result to bool. Both flags here are true, so the base keeps the checkbox and secondary button
 * visible and assigns their fields, which gives the bindings below real views to target.
 */
using Assistant.ViewModel.Dialog.Abstract;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;

namespace Assistant.Droid.Views.Fragments.Dialog.Abstract
{
    public class BaseAssistantCheckboxDialogFragment<TViewModel> : BaseAssistantCheckboxDialogFragment<TViewModel, bool> where TViewModel : BaseSelectablePropertyDialogViewModel<bool>
    {
    }

    public class BaseAssistantCheckboxDialogFragment<TViewModel, TParameter> : BaseAssistantDialogFragment<TViewModel, TParameter, bool> where TViewModel : BaseSelectablePropertyDialogViewModel<TParameter>
    {
        protected override bool HasCheckBox => true;
        protected override bool HasSecondaryButton => true;

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(TitleTextView).For(v => v.Text).To(vm => vm.DialogTitleString);
            bindingSet.Bind(SubtitleTextView).For(v => v.Text).To(vm => vm.DialogSubtitleString);

            bindingSet.Bind(DialogCheckBox).For(v => v.Text).To(vm => vm.SelectablePropertyTitle);
            // Checked follows SecondaryResult one way only. A tap goes to
            // ToggleSelectablePropertyCommand instead of being written back, so the view model
            // alone owns the checked state.
            bindingSet.Bind(DialogCheckBox).For(v => v.Checked).To(vm => vm.SecondaryResult).OneWay();
            bindingSet.Bind(DialogCheckBox).For(v => v.BindClick()).To(vm => vm.ToggleSelectablePropertyCommand);

            bindingSet.Bind(MainButton).For(v => v.Text).To(vm => vm.PrimaryOptionTitle);
            bindingSet.Bind(MainButton).For(v => v.BindClick()).To(vm => vm.MainActionCommand);

            bindingSet.Bind(SecondaryButton).For(v => v.Text).To(vm => vm.SecondaryOptionTitle);
            bindingSet.Bind(SecondaryButton).For(v => v.BindClick()).To(vm => vm.SecondaryActionCommand);
        }
    }
}
