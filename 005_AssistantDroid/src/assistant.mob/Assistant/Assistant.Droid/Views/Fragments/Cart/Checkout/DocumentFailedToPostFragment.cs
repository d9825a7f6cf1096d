/*
 * Shows a result screen made of a title, a description, a document number and one done button that
 * closes it. InitView looks these views up in fragment_document_failed_to_post, and CreateBindings
 * then wires them to the view model, so the bindings depend on those lookups having run first.
 * Title, description and number come from the view model. The button caption is the localized
 * OkTitle string.
 */
using Android.Graphics;
using Android.Runtime;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using Assistant.ViewModel.Cart.Checkout;
using Google.Android.Material.Tabs;
using Android.Views;
using Android.Widget;
using RENRILIO.UI.Platforms.Droid.Views.Fragments;
using MvvmCross.Binding.BindingContext;
using Android.App;
using Assistant.Extensions;
using AndroidX.RecyclerView.Widget;

namespace Assistant.Droid.Views.Fragments.Cart.Checkout
{
    /// <summary>
    /// Registers the Java-side class under the same name as the C# class.
    /// </summary>
    [Register(nameof(DocumentFailedToPostFragment))]
    public class DocumentFailedToPostFragment : BaseFragment<DocumentFailedToPostViewModel>
    {
        private TextView _titleTextView;
        private TextView _descriptionTextView;
        private TextView _docNumberTextView;
        private Button _doneButton;

        public DocumentFailedToPostFragment() : base(Resource.Layout.fragment_document_failed_to_post)
        {
        }
        
        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<DocumentFailedToPostViewModel>, DocumentFailedToPostViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
  
            // No For clause is given, so the text view's default binding target receives the
            // number.
            bindingSet.Bind(_docNumberTextView).To(vm => vm.DocumentNumber);
            
            // Tapping the button runs CloseCommand, the screen's only exit besides back
            // navigation.
            bindingSet.Bind(_doneButton).To(vm => vm.CloseCommand);
            bindingSet.Bind(_doneButton).For(v => v.BindText()).ToLocalizationId("OkTitle");

            // These texts come from view model properties, not localization ids, so the view model
            // decides the wording.
            bindingSet.Bind(_titleTextView).For(v => v.BindText()).To(vm => vm.Title);
            bindingSet.Bind(_descriptionTextView).For(v => v.BindText()).To(vm => vm.Description);
        }

        protected override void InitView()
        {
            base.InitView();
            
            _titleTextView = View.FindViewById<TextView>(Resource.Id.title_text_view);
            _descriptionTextView = View.FindViewById<TextView>(Resource.Id.description_text_view);
            _doneButton = View.FindViewById<Button>(Resource.Id.done_button);
            _docNumberTextView = View.FindViewById<TextView>(Resource.Id.doc_numer_text_view);
        }
    }
}
