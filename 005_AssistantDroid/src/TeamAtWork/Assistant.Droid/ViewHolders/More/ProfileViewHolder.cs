/*
 * Fills the profile card in the More list: photo, name, position, phone, a barcode image, an
 * at-work dot and an options button, all taken from ProfileItemViewModel. The photo and the
 * barcode arrive as strings and become bitmaps through converters on their way to the image views.
 * The barcode image and the options button forward taps to commands. InitView must populate the
 * fields before CreateBindingSet reads them.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.Converters;
using Assistant.Droid.Extensions;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.More;
using Assistant.ViewModel.More.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using FFImageLoading.Cross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Color = Android.Graphics.Color;

namespace Assistant.Droid.ViewHolders.More
{
    public class ProfileViewHolder : BindableViewHolder<ProfileItemViewModel>
    {
        private MvxCachedImageView _profileImageView;
        private TextView _fullNameTextView;
        private TextView _positionTextView;
        private TextView _phoneTextView;

        private MvxCachedImageView _barcodeImageView;
        private View _onlineIndicator;
        private ImageView _additionalOptionsButton;
        /// <summary>
        /// Used by the Android runtime to wrap an existing Java peer of this holder.
        /// </summary>
        public ProfileViewHolder(nint handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public ProfileViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _profileImageView = itemView.FindViewById<MvxCachedImageView>(Resource.Id.imgProfilePicture);
            _fullNameTextView = itemView.FindViewById<TextView>(Resource.Id.txtFullName);
            _positionTextView = itemView.FindViewById<TextView>(Resource.Id.txtPosition);
            _phoneTextView = itemView.FindViewById<TextView>(Resource.Id.txtPhone);

            _barcodeImageView = itemView.FindViewById<MvxCachedImageView>(Resource.Id.imgBarcode);
            _onlineIndicator = itemView.FindViewById<View>(Resource.Id.onlineIndicator);
            _additionalOptionsButton = itemView.FindViewById<ImageView>(Resource.Id.btnAdditionalOptions);
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<BindableViewHolder<ProfileItemViewModel>, ProfileItemViewModel> itemSet)
        {
            // The converter turns the ProfilePhoto string into the bitmap that the BindBitmap
            // target applies to the image view.
            itemSet.Bind(_profileImageView)
                .For(v => v.BindBitmap())
                .To(vm => vm.ProfilePhoto)
                .WithConversion<Base64StringToBitmapConverter>();

            itemSet.Bind(_fullNameTextView)
                .To(vm => vm.FullName);

            itemSet.Bind(_positionTextView)
                .To(vm => vm.Position);

            itemSet.Bind(_phoneTextView)
                .To(vm => vm.PhoneNumber);

            itemSet.Bind(_barcodeImageView)
                .For(v => v.BindClick())
                .To(vm => vm.ShowFullScreenBarcodeCommand);

            // The converter parameter scales a base of 100 by ResourceHelper.FontDensity, so the
            // generated barcode grows with screen density. For example, with a density of 3 the
            // parameter is 300.
            itemSet.Bind(_barcodeImageView)
                .For(v => v.BindBitmap())
                .To(vm => vm.Barcode)
                .WithConversion<StringToBarcodeBitmapConverter>(100 * ResourceHelper.FontDensity);

            // The dot is visible only while IsAtWork is true and is hidden otherwise.
            itemSet.Bind(_onlineIndicator)
                .For(v => v.BindVisible())
                .To(vm => vm.IsAtWork);

            itemSet.Bind(_additionalOptionsButton)
                .For(v => v.BindClick())
                .To(vm => vm.OpenMenuCommand);
        }
    }
}
