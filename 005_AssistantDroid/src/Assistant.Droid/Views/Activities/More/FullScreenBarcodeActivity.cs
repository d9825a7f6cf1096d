/*
 * Shows a barcode full screen in landscape. The view model's Barcode string is converted to a
 * bitmap for the image view, and both the close button and a tap on the card around the barcode
 * run CloseCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Assistant.Droid.Converters;
using Assistant.ViewModel.More;
using AndroidX.CardView.Widget;
using RENRILIO.UI.Platforms.Droid.Views.Activities;
using MvvmCross.Platforms.Android.Binding;

namespace Assistant.Droid.Views.Activities.More
{
    /// <summary>
    /// SensorLandscape allows either landscape direction, and declaring orientation and screen-size
    /// changes as handled means Android does not recreate the activity when the device turns
    /// between them.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorLandscape, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class FullScreenBarcodeActivity : BaseActivity<FullScreenBarcodeViewModel>
    {
        private ImageButton closeImageButton;
        private ImageView barcodeImageView;
        private CardView barcodeCardView;


        public FullScreenBarcodeActivity() : base(Resource.Layout.activity_full_screen_barcode)
        {
        }


        protected override void InitView()
        {
            base.InitView();
            closeImageButton = FindViewById<ImageButton>(Resource.Id.close_imageButton);
            barcodeImageView = FindViewById<ImageView>(Resource.Id.barcode_imageView);
            barcodeCardView = FindViewById<CardView>(Resource.Id.card_view_barcode);
        }


        protected override void CreateBindings(
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.
                IMvxAndroidView<FullScreenBarcodeViewModel>, FullScreenBarcodeViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet.Bind(closeImageButton).To(vm => vm.CloseCommand);
            // The whole card is clickable, so a tap anywhere on it closes the screen just as the
            // close button does.
            bindingSet.Bind(barcodeCardView).For(v => v.BindClick()).To(vm => vm.CloseCommand);
            // StringToBarcodeBitmapConverter turns the string into a bitmap, with 700 passed as
            // its converter parameter.
            bindingSet.Bind(barcodeImageView).For(v => v.BindBitmap()).To(vm => vm.Barcode)
                .WithConversion<StringToBarcodeBitmapConverter>(700);
        }
    }
}
