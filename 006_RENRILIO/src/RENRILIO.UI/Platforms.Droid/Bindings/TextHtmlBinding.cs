/*
 * Registers the "TextHtml" target binding for TextView. A bound string is parsed as HTML and set
 * as spannable text. Null and non-string values are ignored silently.
 */
using Android.Text;
using Android.Widget;

using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RENRILIO.UI.Platforms.Droid.Bindings
{
    /// <summary>
    /// Sets text (as html) for target <see cref="TextView"/>.
    /// </summary>
    public class TextHtmlBinding : MvxAndroidTargetBinding
    {
        private readonly TextView textView;

        public TextHtmlBinding(TextView textView) : base(textView)
        {
            this.textView = textView;
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterFactory(
                new MvxCustomBindingFactory<TextView>(
                    "TextHtml",
                    (textView) => new TextHtmlBinding(textView)
                )
            );
        }

        public override System.Type TargetValueType => typeof(string);

        protected override void SetValueImpl(object target, object value)
        {
            if (value is string textHtml)
            {
#pragma warning disable CS0618
                // The single-argument Html.FromHtml is obsolete, hence the suppressed CS0618,
                // which has no matching restore.
                textView.SetText(Html.FromHtml(textHtml), TextView.BufferType.Spannable);
            }
        }
    }
}
