/*
 * Bottom sheet for editing an order comment, bound to OnlineOrderCommentDialogViewModel. InitView
 * looks up the title, the bordered card, the text field and the save button. CreateBindings wires
 * them to the comment title, the comment value and SaveCommentCommand. The card's stroke color
 * follows IsEmptyComment, so the border changes color when the comment is empty.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.OnlineOrders;
using Google.Android.Material.Button;
using Google.Android.Material.Card;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters.Attributes;
using static Android.Views.ViewGroup;

namespace Assistant.Droid.Views.Fragments.OnlineOrders
{
	[MvxDialogFragmentPresentation]
	[Register(nameof(OnlineOrderEditCommentBottomSheetFragment))]
	public class OnlineOrderEditCommentBottomSheetFragment : BaseBottomSheetFragment<OnlineOrderCommentDialogViewModel>
	{
		#region Nested members

		private TextView _titleTextView;
		private MaterialCardView _cardView;
		private EditText _commentEditText;
		private MaterialButton _saveButton; 

		#endregion

		#region Constructors

		public OnlineOrderEditCommentBottomSheetFragment() : base(Resource.Layout.online_order_edit_comment_dialog_fragment){}

		#endregion

		#region Overrides

		protected override void InitView(View view)
		{
			base.InitView(view);

			// The null-conditional lookups leave every field null when no view is passed, and the
			// bindings below would then target null views.
			_titleTextView = view?.FindViewById<TextView>(Resource.Id.titleTextView);
 			_cardView = view?.FindViewById<MaterialCardView>(Resource.Id.strokeCardView);
 			_commentEditText = view?.FindViewById<EditText>(Resource.Id.commentEditText);
 			_saveButton = view?.FindViewById<MaterialButton>(Resource.Id.saveButton);
		}

		protected override void CreateBindings(
			MvxFluentBindingDescriptionSet<IMvxFragmentView<OnlineOrderCommentDialogViewModel>,
				OnlineOrderCommentDialogViewModel> bindingSet)
		{
			base.CreateBindings(bindingSet);
			
			bindingSet.Bind(_titleTextView)
				.To(vm => vm.CommentTitle);

			bindingSet.Bind(_commentEditText)
				.To(vm => vm.Comment);
			
			bindingSet.Bind(_saveButton)
				.For(v => v.Text)
				.ToLocalizationId("SaveTitle");
				
			bindingSet.Bind(_saveButton)
				.To(vm => vm.SaveCommentCommand);

			// The stroke switches between the red and accent blue colors depending on
			// IsEmptyComment. Both resource colors are converted to ARGB ints once, when the
			// bindings are created.
			bindingSet.Bind(_cardView)
				.For(v => v.StrokeColor)
				.To(vm => vm.IsEmptyComment)
				.WithBoolConversion(Resource.Color.red.GetColor().ToArgb(), Resource.Color.accent_blue.GetColor().ToArgb());
		}

		#endregion
	}
}
