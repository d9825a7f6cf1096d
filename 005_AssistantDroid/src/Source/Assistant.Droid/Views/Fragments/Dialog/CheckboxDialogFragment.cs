/*
 * Checkbox dialog for SelectableAssistantDialogViewModel, whose parameter is a three-string tuple.
 * After the base sets up its views, it reads one dimension and uses it to inset the card on the
 * left, top and right, with a bottom margin of 0. It also uses that dimension to push the title
 * down from the card's top.
 */
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Assistant.Droid.Views.Fragments.Dialog.Abstract;
using Assistant.ViewModel.Dialog;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Android.Content;
using AndroidX.AppCompat.App;
using Assistant.ViewModel;
using Android.Widget;

namespace Assistant.Droid.Views.Fragments.Dialog
{
    public class CheckboxDialogFragment : BaseAssistantCheckboxDialogFragment<SelectableAssistantDialogViewModel, (string, string, string)>
    {
        protected override void InitView()
        {
            base.InitView();
            var marginDp = Resource.Dimension.dialog_horizontal_margin.GetIntDimen();
            (CardView.LayoutParameters as LinearLayout.LayoutParams)?.SetMargins(marginDp, marginDp, marginDp, 0);
            (TitleTextView.LayoutParameters as LinearLayout.LayoutParams)?.SetMargins(0, marginDp, 0, 0);
        }
    }
}
