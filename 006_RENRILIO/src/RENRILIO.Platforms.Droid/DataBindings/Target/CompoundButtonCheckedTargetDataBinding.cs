/*
 * Binds the Checked state of an Android CompoundButton in both directions. Values from the binding
 * are written into the button, and user toggles reach the inherited SetterAction through a
 * checked-change listener. Register adds the binding to the factory under the key "Checked".
 * SubscribeToTargetValueChanged installs that listener, and Dispose removes it.
 */
using Android.Widget;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;
using RENRILIO.DataBindings.Bindings.Factories;
using RENRILIO.UI.Platforms.Droid.Listeners;

namespace RENRILIO.Platforms.Droid.DataBindings.Target;

public class CompoundButtonCheckedTargetDataBinding : BaseTargetDataBinding<CompoundButton, bool>
{
    public CompoundButtonCheckedTargetDataBinding(CompoundButton target) : base(target, BindingMode.TwoWay) { }

    public static void Register(ITargetDataBindingFactory registry)
    {
        registry.Register("Checked",
         (CompoundButton target, BindingMode _) =>
            new CompoundButtonCheckedTargetDataBinding(target));
    }

    protected override void SetTargetValueImpl(bool value)
    {
        // An equal value returns early, so the view is only touched for a real change.
        if (Target!.Checked == value)
            return;

        Target!.Checked = value;
    }

    protected override void SubscribeToTargetValueChanged()
    {
        base.SubscribeToTargetValueChanged();

        // The base subscription runs first, then a listener wraps OnCheckedChanged so each toggle
        // passes the new bool on.
        Target!.SetOnCheckedChangeListener(new CompoundButtonOnCheckedChangeListener(OnCheckedChanged));
    }

    private void OnCheckedChanged(bool isChecked)
    {
        SetterAction?.Invoke(isChecked);
    }

    public override void Dispose()
    {
        // Clearing the listener detaches OnCheckedChanged, so later toggles no longer reach
        // SetterAction.
        Target!.SetOnCheckedChangeListener(null!);
    }
}
