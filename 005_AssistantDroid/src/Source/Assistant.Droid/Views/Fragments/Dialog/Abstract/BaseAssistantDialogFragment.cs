/*
 * Hosts the common layout for assistant dialogs. On view setup it finds the image, title,
 * subtitle, card, checkbox and two buttons, and sets the image from ImageResource. It then shows
 * or removes the optional checkbox and secondary button according to two abstract flags that each
 * subclass answers. Subclasses then bind the fields it has filled. The two-argument form fixes the
 * parameter type to bool.
 */
using RENRILIO.UI.Platforms.Droid.Views.Fragments;
using MvvmCross.Binding.BindingContext;
using Assistant.Extensions;
using Assistant.ViewModel.Dialog.Abstract;
using AndroidX.CardView.Widget;
using Android.Widget;
using static Google.Android.Material.TextView.MaterialTextView;
using Android.Views;

namespace Assistant.Droid.Views.Fragments.Dialog.Abstract
{
    public abstract class BaseAssistantDialogFragment<TViewModel, TResult> : BaseAssistantDialogFragment<TViewModel, bool, TResult> where TViewModel : BaseAssistantDialogViewModel<bool, TResult>
    {
        protected BaseAssistantDialogFragment()
        {
        }
    }

    public abstract class BaseAssistantDialogFragment<TViewModel, TParameter, TResult> : BaseDialogFragment<TViewModel> where TViewModel : BaseAssistantDialogViewModel<TParameter, TResult>
    {
        /// <summary>
        /// These fields are filled by InitView, and until it runs they hold default! values.
        /// </summary>
        protected ImageView DialogImageView = default!;
        protected TextView TitleTextView = default!;
        protected TextView SubtitleTextView = default!;
        protected CheckBox DialogCheckBox = default!;
        protected Button MainButton = default!;
        protected Button SecondaryButton = default!;
        protected CardView CardView = default!;
        public BaseAssistantDialogFragment() : base(Resource.Layout.dialog_fragment_base) { }
        protected abstract bool HasCheckBox { get; }
        protected abstract bool HasSecondaryButton { get; }

        public override int Theme => 16973839;

        /// <summary>
        /// This is 0 unless a subclass overrides it with a drawable id, and the value is passed
        /// straight to SetImageResource.
        /// </summary>
        protected virtual int ImageResource => 0;

        protected override void InitView()
        {
            base.InitView();
            var dialogImageView = View!.FindViewById<ImageView>(Resource.Id.dialogImageView);
            DialogImageView = dialogImageView;
            DialogImageView.SetImageResource(ImageResource);
            TitleTextView = View!.FindViewById<TextView>(Resource.Id.dialogTitleTextView);
            SubtitleTextView = View!.FindViewById<TextView>(Resource.Id.dialogSubtitleTextView);
            CardView = View.FindViewById<CardView>(Resource.Id.baseDialogCardView);
            MainButton = View.FindViewById<Button>(Resource.Id.mainButton);
            var secondaryButton = View.FindViewById<Button>(Resource.Id.secondaryButton);
            // When the flag is false the field is never assigned, so SecondaryButton keeps its
            // default! value and must not be bound. The divider line beside the button is hidden
            // with it, so no stray separator is left.
            if (HasSecondaryButton)
            {
                SecondaryButton = secondaryButton;
            }
            else
            {
                secondaryButton.Visibility = ViewStates.Gone;
                View.FindViewById<View>(Resource.Id.verticalLineView1).Visibility = ViewStates.Gone;
            }
            var dialogCheckBox = View!.FindViewById<CheckBox>(Resource.Id.dialogCheckBox);
            // The same pattern applies here: DialogCheckBox is assigned only when the flag is
            // true, and otherwise the view is taken out of the layout with Gone.
            if (HasCheckBox)
            {
                DialogCheckBox = dialogCheckBox;
            }
            else
                dialogCheckBox.Visibility = ViewStates.Gone;
        }
    }
}
