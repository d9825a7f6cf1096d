/*
 * Adds a selected-formats counter to the shared mutable product row for price tags to print.
 * InitView lets the base find its views, finds the title and count text views, then loads two
 * colours. CreateBindingSet keeps the base bindings and binds a localized title, the count text,
 * and a text colour chosen by whether formats are set.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.PriceTags;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Assistant.Resources;

using Math = System.Math;

namespace Assistant.Droid.ViewHolders.PriceTags
{
    public class PriceTagsToPrintViewHolder : MutableProductItemBaseViewHolder<MutablePriceTagEntity, PriceTagsToPrintItemViewModel>
    {
        TextView _formatsQuantityTitleTextView;
        TextView _formatsQuantityTextView;
        Color _formatsNotSetColor;
        Color _formatsSetColor;

        public PriceTagsToPrintViewHolder(nint handle, Android.Runtime.JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        public PriceTagsToPrintViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<RENRILIO.UI.Platforms.Droid.ViewHolders.BindableViewHolder<PriceTagsToPrintItemViewModel>, PriceTagsToPrintItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);

            // The key is given through nameof, so renaming or removing that Strings entry fails at
            // compile time.
            itemSet.Bind(_formatsQuantityTitleTextView)
                .ToLocalizationId(nameof(Strings.DocumentSelectedFormatsQuantityPlaceholderText));

            // Color is a struct, so both colours are copied into the tuple when this binding is
            // built. InitResources must already have loaded them, or the converter would get
            // default colours. The pair is passed with the not-set colour first.
            itemSet.Bind(_formatsQuantityTextView)
                .For(v => v.BindTextColor())
                .To(vm => vm.IsSelectedFormatsNotSet)
                .WithConversion<BoolToColorConverter>((_formatsNotSetColor, _formatsSetColor));

            itemSet.Bind(_formatsQuantityTextView)
                .For(v => v.BindText())
                .To(vm => vm.SelectedFormatsCount);
        }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);
            _formatsQuantityTitleTextView = itemView.FindViewById<TextView>(Resource.Id.text_adding_price_tag_selected_formats_quantity_title);
            _formatsQuantityTextView = itemView.FindViewById<TextView>(Resource.Id.text_adding_price_tag_selected_formats_quantity);

            InitResources();
        }

        void InitResources()
        {
            _formatsNotSetColor = Resource.Color.red.GetColor();
            _formatsSetColor = Resource.Color.colorPrimary.GetColor();
        }
    }
}
