/*
 * Shows the details of one price-tags history entry as a titled list of items. InitView finds the
 * title, back button and recycler view, builds the bold medium-font span for the title, and gives
 * the recycler view a layout manager. CreateBindings then uses those fields: it formats Title with
 * the span, binds the back button to CloseCommand, and fills the list from ItemsCollection with
 * two kinds of rows. Row taps go to SelectItemCommand. The bindings read the fields and the span
 * that InitView fills, so they assume InitView has already run.
 */
using Android.Content.PM;
using Android.OS;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Decorators;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.PriceTags;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.PriceTags.Preview;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Converters;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using System.Runtime.CompilerServices;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Assistant.Droid.Adapters;

namespace Assistant.Droid.Views.Activities.PriceTags.Preview
{
    [MvxActivityPresentation]
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustNothing)]
    public class PriceTagsHistoryDetailsActivity : AssistantBaseActivity<PriceTagsHistoryDetailsViewModel>
    {
        /// <summary>
        /// Built once by InitResources and passed as the converter parameter that styles the title
        /// text.
        /// </summary>
        private TextAppearanceSpan _documentNameSpan;
        private MvxRecyclerView _recyclerView;
        private ImageButton _backButton;
        private TextView _titleTextView;

        /// <summary>
        /// Constructor
        /// </summary>
        public PriceTagsHistoryDetailsActivity() : base(Resource.Layout.price_tags_history_details_settings_activity)
        {
        }

        /// <inheritdoc />
        protected override void InitView()
        {
            base.InitView();

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);

            // Builds the span before CreateBindings hands it to the title converter.
            InitResources();

            SetupRecyclerView(_recyclerView);
        }

        /// <inheritdoc />
        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<PriceTagsHistoryDetailsViewModel>, PriceTagsHistoryDetailsViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            // StringToSpannableStringConverter gets the span as its parameter, so the title text
            // is shown with that font style.
            bindingSet.Bind(_titleTextView).For(v => v.BindTextFormatted()).To(vm => vm.Title)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _documentNameSpan });
            bindingSet.Bind(_backButton).To(vm => vm.CloseCommand);

            // Each row's view model type picks its holder and layout: history detail items use one
            // layout, and PriceTagInfoItemViewModel rows use the document info layout.
            bindingSet.Bind(_recyclerView
                    .BindMultiItems<RecyclerViewBindableAdapter, PriceTagsHistoryDetailsItemViewModel, PriceTagsHistoryDetailsViewHolder>(BindingContext, Resource.Layout.get_price_tags_history_details_item_view)
                    .BindItem<PriceTagInfoItemViewModel, PriceTagInfoViewHolder>(Resource.Layout.document_details_info_item)).
                For(v => v.ItemsSource).To(vm => vm.ItemsCollection);

            // A tapped row is sent to the view model's SelectItemCommand.
            bindingSet.Bind(_recyclerView).For(v => v.ItemClick).To(vm => vm.SelectItemCommand);
        }

        private static void SetupRecyclerView(RecyclerView recyclerView)
        {
            // A linear layout manager whose name says item animations are turned off.
            DisabledItemsAnimationLinearLayoutManager layoutManager =
                new DisabledItemsAnimationLinearLayoutManager(recyclerView.Context);

            recyclerView.SetLayoutManager(layoutManager);
        }

        private void InitResources()
        {
            // Arguments are the font family, bold style and a text size read from a dimension
            // resource; the two color list arguments are left null.
            _documentNameSpan = new TextAppearanceSpan("@font/roboto_medium", Android.Graphics.TypefaceStyle.Bold, Resource.Dimension.font_size_cl3_m.GetIntDimen(), null, null);
        }
    }
}
