/*
 * Chooses the keyboard for barcode entry from an integer barcode type.
 */
using Android.Text;
using RENRILIO.Converters;

namespace Assistant.Droid.Converters
{
    public class BarcodeTypeToInputTypeConverter
        : GenericConverter<int, InputTypes>
    {
        public BarcodeTypeToInputTypeConverter()
            : base(Convert)
        {
        }

        private static InputTypes Convert(int barcodeType)
        {
            // Type 0 gets the numeric keyboard. Every other value, negative ones included, gets
            // the text keyboard.
            return barcodeType == 0
                ? InputTypes.ClassNumber
                : InputTypes.ClassText;
        }
    }
}
