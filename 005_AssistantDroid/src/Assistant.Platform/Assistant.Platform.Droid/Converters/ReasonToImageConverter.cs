/*
 * Maps an access-check reason to an image: QrCode and Device get their own drawables, and any
 * other reason gets -1 as a "no image" sentinel.
 */
using RENRILIO.Converters;
using Assistant.Data.Enums.CheckAccess;

namespace Assistant.Droid.Converters
{
    public class ReasonToImageConverter
        : GenericConverter<Reason, int>
    {
        public ReasonToImageConverter()
            : base(Convert)
        {
        }

        private static int Convert(Reason reason)
        {
            return reason switch
            {
                 Reason.QrCode => Resource.Drawable.qr,
                 Reason.Device => Resource.Drawable.account,
                 _ => -1
            };
        }
    }
}
