/*
 * Shows one free-text property in the editing list as a title and an editable text box. It can
 * hide itself by binding the IsHidden member of its base to the view model. InitView stores the
 * two views, and CreateBindingSet binds them afterwards. The view model decides visibility, text,
 * whether the box is editable, the keyboard type, the text color and the outline.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Converters;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Editing.Items;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using R = Assistant.Droid.Resource;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Editing
{
    public class StringSectionViewHolder : HideableViewHolderBase<StringSectionPropertyItemViewModel>
    {
        private TextView _titleTextView;
        private EditText _valueEditText;

        /// <summary>
        /// Xamarin.Android calls this constructor when it has to create a managed wrapper around an
        /// existing Java object. It does nothing beyond the base.
        /// </summary>
        public StringSectionViewHolder(nint handle, Android.Runtime.JniHandleOwnership ownership) : base(handle,
            ownership)
        {
        }

        public StringSectionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.title_text);
            _valueEditText = itemView.FindViewById<EditText>(Resource.Id.value_edit);
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<
                BindableViewHolder<StringSectionPropertyItemViewModel>,
                StringSectionPropertyItemViewModel
            > itemSet
        )
        {
            // IsVisible is inverted before it reaches IsHidden, so IsVisible false gives IsHidden
            // true.
            itemSet
                .Bind(this)
                .For(v => v.IsHidden)
                .ByCombining(new MvxInvertedValueCombiner(), vm => vm.IsVisible);

            itemSet
                .Bind(_titleTextView)
                .To(vm => vm.Title);

            // With no For, the target is the EditText's text. MvvmCross binds it both ways by
            // default, so typing updates Value.
            itemSet
                .Bind(_valueEditText)
                .To(vm => vm.Value);

            itemSet
                .Bind(_valueEditText)
                .For(v => v.Enabled)
                .To(vm => vm.Enabled);

            itemSet
                .Bind(_valueEditText)
                .For(v => v.InputType)
                .To(vm => vm.InputType)
                .WithConversion<PropertyInputTypeConverter>();

            // Color tracks Enabled, so a disabled box also reads as dimmed. The two colors are
            // resolved when the binding set is built.
            itemSet
                .Bind(_valueEditText)
                .For(v => v.BindTextColor())
                .To(vm => vm.Enabled)
                .WithBoolConversion(
                    R.Color.mtrl_on_surface_emphasis_high_type.GetColor(),
                    R.Color.secondary_text.GetColor()
                );

            itemSet
                .Bind(_valueEditText)
                .For(v => v.BindBackgroundResource())
                .To(vm => vm.IsEmptyWhileRequired)
                .WithConversion<BoolToDrawableIdConverter>(
                    (R.Drawable.rounded_rect_3dp_red_stroke, R.Drawable.rounded_rect_3dp_gray_stroke)
                );
        }
    }
}
