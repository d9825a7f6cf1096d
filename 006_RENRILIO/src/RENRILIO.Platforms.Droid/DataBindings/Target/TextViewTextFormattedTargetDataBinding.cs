/*
 * Writes a Java ICharSequence into a TextView's TextFormatted, so text with styling spans can be
 * shown. The binding is fixed at OneWayToSource, is registered under its class name, and
 * subscribes to nothing.
 */
using Android.Widget;
using Java.Lang;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;
using RENRILIO.DataBindings.Bindings.Factories;

namespace RENRILIO.Platforms.Droid.DataBindings.Target;

public class TextViewTextFormattedTargetDataBinding : BaseTargetDataBinding<TextView, ICharSequence>
{
    public const string BindingKey = nameof(TextViewTextFormattedTargetDataBinding);

    public TextViewTextFormattedTargetDataBinding(TextView target) : base(target, BindingMode.OneWayToSource) { }

    public static void Register(ITargetDataBindingFactory registry)
    {
        registry.Register<TextView, ICharSequence>(BindingKey,
          (TextView target, BindingMode mode) =>
             new TextViewTextFormattedTargetDataBinding(target));
    }

    protected override void SetTargetValueImpl(ICharSequence value)
    {
        // A null Target leaves nothing to do; any value, including null, is otherwise assigned as
        // given.
        if (Target is not null)
            Target.TextFormatted = value;
    }

    public override void Dispose()
    {
    }
}
