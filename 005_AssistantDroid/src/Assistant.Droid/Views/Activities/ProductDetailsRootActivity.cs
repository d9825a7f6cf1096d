/*
 * Shows product details inside the paged layout of PagerDetailsBaseActivity, typed for
 * HistoryProductEntity children keyed by string. It adds one print button to the base views. The
 * base setup and bindings run first, then the title and the button are bound to
 * ProductDetailsRootViewModel.
 */
using Android.App;
using Android.Widget;
using Assistant.ViewModel;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Product.Details;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Assistant.Extensions;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Droid.Views.Activities.Abstract;
using LanguageStrings = Assistant.Resources.Strings;

namespace Assistant.Droid.Views.Activities
{
	[MvxActivityPresentation]
	[Activity(Label = "ProductDetailsRootActivity")]
	public class ProductDetailsRootActivity : PagerDetailsBaseActivity<ProductDetailsRootViewModel, ChildViewModel<HistoryProductEntity>, string>
    {
        private ImageButton _printImageButton;

        protected override void InitView()
        {
            base.InitView();

            // The base views are set up before this lookup, and the field is filled here before
            // CreateBindings uses it.
            _printImageButton = FindViewById<ImageButton>(Resource.Id.printImageButton);
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<ProductDetailsRootViewModel>, ProductDetailsRootViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // TitleTextView belongs to the base activity. This screen only chooses its
            // localization key.
            bindingSet.Bind(TitleTextView).ToLocalizationId(nameof(LanguageStrings.ProductDetailsText));

            bindingSet.Bind(_printImageButton).To(vm => vm.AddToPriceTagsCommand);

            // The button runs AddToPriceTagsCommand and is visible only while
            // IsOptionAddToPriceTagsAvailable is true.
            bindingSet.Bind(_printImageButton)
                      .For(v => v.BindVisible())
                      .To(vm => vm.IsOptionAddToPriceTagsAvailable);
        }
	}
}
