/*
 * Renders one delivery document card with its name, department, weight, creation date, total
 * price, a status label and a horizontal strip of badges. InitView builds two text appearance
 * spans, looks up the text views, inflates the badge recycler layout into the container frame and
 * sets up that recycler. CreateBindingSet then binds the view model, passing the spans as
 * converter parameters so that the name, date and price appear as styled text. The bindings read
 * both span fields, so InitResources has to run before CreateBindingSet.
 */
using System;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.Converters;
using Assistant.Droid.Decorators;
using Assistant.ViewModel;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using AndroidX.RecyclerView.Widget;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public class DeliveryDocumentItemViewHolder : BindableViewHolder<DeliveryDocumentItemViewModel>
    {
        /// <summary>
        /// Bold style at text_size_md, applied to the document name through the converter.
        /// </summary>
        private TextAppearanceSpan _documentTypeSpan;
        /// <summary>
        /// Normal gray style at text_size_sm. The same instance is passed to both the date binding
        /// and the price binding.
        /// </summary>
        private TextAppearanceSpan _timeTextAppearanceSpanSpan;

        private TextView _documentNameTextView;
        private TextView _clientTextView;
        private TextView _weightTextView;
        private TextView _dateOfCreationTextView;
        private TextView _priceTextView;
        private TextView _statusTextView;

        private MvxRecyclerView _badgesRecycler;

        private FrameLayout _containerLayout;

        public DeliveryDocumentItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }
        public DeliveryDocumentItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        protected override void InitView(View itemView)
        {
            // Runs first so the spans exist before any binding reads them.
            InitResources();

            _documentNameTextView = itemView.FindViewById<TextView>(Resource.Id.tv_document_name_title);
            _clientTextView = itemView.FindViewById<TextView>(Resource.Id.tv_client_title);
            _weightTextView = itemView.FindViewById<TextView>(Resource.Id.tv_weight);
            _dateOfCreationTextView = itemView.FindViewById<TextView>(Resource.Id.tv_date_of_creation);
            _priceTextView = itemView.FindViewById<TextView>(Resource.Id.tv_sum);
            _statusTextView = itemView.FindViewById<TextView>(Resource.Id.tv_status);

            _containerLayout = itemView.FindViewById<FrameLayout>(Resource.Id.container);
            var inflater = LayoutInflater.FromContext(itemView.Context);
            // attachToRoot is true, so the badge layout becomes a child of the container. That
            // lets rv_badges be found from itemView on the next line.
            inflater.Inflate(Resource.Layout.view_badge_recycler, _containerLayout, true);
            _badgesRecycler = itemView.FindViewById<MvxRecyclerView>(Resource.Id.rv_badges);

            InitBadgesRecyclerView();
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<DeliveryDocumentItemViewModel>,
            DeliveryDocumentItemViewModel> itemSet)
        {
            // Name is converted to a spannable string styled by the bold span. BindTextFormatted
            // sets that formatted text on the view.
            itemSet.Bind(_documentNameTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.Name).WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _documentTypeSpan });

            itemSet.Bind(_clientTextView).To(vm => vm.DepartmentName);
            itemSet.Bind(_weightTextView).To(vm => vm.WeightStringPresentation);

            itemSet.Bind(_dateOfCreationTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.CreatedAt).WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _timeTextAppearanceSpanSpan });

            // Status drives two bindings on the same view. One converter turns the enum into
            // display text, and another turns it into a background color.
            itemSet.Bind(_statusTextView).For(v => v.Text).To(vm => vm.Status)
                .WithConversion<EnumToStringPresentationConverter>();
            itemSet.Bind(_statusTextView).For(v => v.BindBackgroundColor()).To(vm => vm.Status)
                .WithConversion<EnumToColorConverter>();

            itemSet.Bind(_priceTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.TotalPriceStringPresentation)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _timeTextAppearanceSpanSpan });

            // Each badge row uses BadgeItemViewHolder with the badge item layout, and the adapter
            // items come from Badges.
            itemSet.Bind(_badgesRecycler.BindItem<RecyclerViewBindableAdapter, BadgeItemViewModel, BadgeItemViewHolder>(
                BindingContext,
                Resource.Layout.item_transport_document_badge))
                .For(v => v.ItemsSource).To(vm => vm.Badges);
        }

        private void InitResources()
        {
            // Dimensions and colors here are read from the application context's resources, not
            // from the item view's context.
            var resources = Application.Context.Resources;

            // GetDimension returns pixels as a float, and the cast truncates the value; for
            // example 15.75 px becomes 15.
            var documentTypeTextSize = (int)resources.GetDimension(Resource.Dimension.text_size_md);
            // The arguments are family, style, size, text color and link color. Passing null for
            // both colors sets no color for the name.
            _documentTypeSpan = new TextAppearanceSpan("@font/roboto_bold",
                TypefaceStyle.Bold,
                documentTypeTextSize, null, null);

            var timeTextSize = (int)resources.GetDimension(Resource.Dimension.text_size_sm);
            _timeTextAppearanceSpanSpan = new TextAppearanceSpan("@font/roboto",
                TypefaceStyle.Normal,
                timeTextSize, ColorStateList.ValueOf(Resource.Color.gray_600.GetColor()), null);
        }

        private void InitBadgesRecyclerView()
        {
            var layoutManager = new MvxGuardedLinearLayoutManager(_badgesRecycler.Context)
            {
                Orientation = LinearLayoutManager.Horizontal
            };

            // Declares that the recycler's own size does not depend on its adapter contents, so
            // badge changes need not relayout the recycler itself.
            _badgesRecycler.HasFixedSize = true;
            _badgesRecycler.SetLayoutManager(layoutManager);

            var horizontalMargin = Resource.Dimension.space_lsm.GetIntDimen();
            // Only the second value is non-zero, which spaces the badges apart horizontally by
            // space_lsm.
            var decorator = new RecyclerItemDecoration(0, horizontalMargin, 0, 0);
            _badgesRecycler.AddItemDecoration(decorator);
        }
    }
}
