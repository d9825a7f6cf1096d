/*
 * Keeps the password transformation type but returns the text unchanged, so typed characters stay
 * visible instead of being masked.
 */
using Android.Text.Method;
using Android.Views;
using Java.Lang;

namespace RENRILIO.UI.Platforms.Droid.Transformations
{
    public class NumericKeyBoardTransformationMethod : PasswordTransformationMethod
    {
        public override ICharSequence GetTransformationFormatted(ICharSequence source, View view) => source;
    }
}
