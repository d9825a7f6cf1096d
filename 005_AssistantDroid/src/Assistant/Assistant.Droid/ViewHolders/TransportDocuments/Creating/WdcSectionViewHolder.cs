/*
 * Renders a section header row in a hideable list: a localized title and a status icon. The row
 * hides itself while HasWdcs is false, and a tap anywhere on it runs EditWdcsCommand. HasEmptyWdcs
 * drives three bindings at once: the title color, the icon image and the icon tint. These three
 * bindings all switch together when that flag changes.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating
{
    public class WdcSectionViewHolder : HideableViewHolderBase<WdcSectionItemViewModel>
    {
        private TextView _titleTextView;
        private ImageView _refuseImageView;
        
        public WdcSectionViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public WdcSectionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.wdcTitleTextView);
            _refuseImageView = itemView.FindViewById<ImageView>(Resource.Id.wdcSectionRefuseImageView);
        }

        protected override void CreateBindingSet(
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<
                RENRILIO.UI.Platforms.Droid.ViewHolders.BindableViewHolder<WdcSectionItemViewModel>,
                WdcSectionItemViewModel> itemSet)
        {
            // MvxInvertedValueCombiner negates HasWdcs. HasWdcs false gives IsHidden true and
            // hides the row, and true shows it.
            itemSet.Bind(this)
                   .For(v => v.IsHidden)
                   .ByCombining(new MvvmCross.Binding.Combiners.MvxInvertedValueCombiner(),
                                vm => vm.HasWdcs);

            // The click is bound on the whole ItemView, not only the title or icon, so a tap
            // anywhere on the row runs EditWdcsCommand.
            itemSet.Bind(ItemView)
                   .For(v => v.BindClick())
                   .To(vm => vm.EditWdcsCommand);
            
            itemSet.Bind(_titleTextView)
                .ToLocalizationId("WdcDetailsTitle");
            
            // BoolToColorConverter gets both colors as one tuple parameter, red and blue text, and
            // picks one of them from HasEmptyWdcs.
            itemSet.Bind(_titleTextView)
                   .For(v => v.BindTextColor())
                   .To(vm => vm.HasEmptyWdcs)
                   .WithConversion<BoolToColorConverter>((
                                                             Resource.Color.color_red.GetColor(),
                                                             Resource.Color.color_blue_text.GetColor()));

            // HasEmptyWdcs true shows ic_refuse and false shows ic_arrow_orange. The tint binding
            // below uses the same flag with a red and orange pair, so image and tint change
            // together.
            itemSet.Bind(_refuseImageView)
                   .For(v => v.BindDrawableId())
                   .To(vm => vm.HasEmptyWdcs)
                   .WithConversion((bool value) => value ? Resource.Drawable.ic_refuse : Resource.Drawable.ic_arrow_orange);
            
            itemSet.Bind(_refuseImageView)
                .For(v => v.BindTint())
                .To(vm => vm.HasEmptyWdcs)
                .WithConversion<BoolToColorConverter>((
                    Resource.Color.color_red.GetColor(),
                    Resource.Color.color_orange.GetColor()));
        }
    }
}
