/*
 * Produces a single-color stroke color list for an online order status. A flag tells the GetColor
 * extension whether to use the status's text color variant.
 */
using Android.Content.Res;
using Android.Graphics;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Extensions;
using RENRILIO.Converters;
using Xamarin.Essentials;

namespace Assistant.Droid.Converters
{
    public class OnlineOrderDocumentStatusToStrokeColorConverter
        : GenericConverter<OnlineOrderDocumentStatus, bool, ColorStateList>
    {
        public OnlineOrderDocumentStatusToStrokeColorConverter()
            : base(Convert)
        {
        }

        private static ColorStateList Convert(OnlineOrderDocumentStatus status, bool shouldUseTextColor)
        {
            // ColorStateList.ValueOf returns the same color for every view state. White is used
            // when no color is defined; otherwise Xamarin.Essentials ToPlatformColor converts the
            // color to an Android Color.
            var colorResult = status.GetColor(shouldUseTextColor);

            if (colorResult == null)
            {
                return ColorStateList.ValueOf(Color.White);
            }

            return ColorStateList.ValueOf(colorResult.Value.ToPlatformColor());
        }
    }
}
