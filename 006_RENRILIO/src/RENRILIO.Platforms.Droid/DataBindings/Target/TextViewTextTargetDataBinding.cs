/*
 * Binds a TextView's Text with the mode the factory passes, registered under the key "Text".
 * Values from the binding are written only when they differ. Edits come back through
 * AfterTextChanged, whose subscription handle is kept and disposed in Dispose.
 */
using Android.Widget;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;
using RENRILIO.DataBindings.Bindings.Factories;
using RENRILIO.Extensions;

namespace RENRILIO.Platforms.Droid.DataBindings.Target;
public class TextViewTextTargetDataBinding : BaseTargetDataBinding<TextView, string>
{
    /// <summary>
    /// Handle for the AfterTextChanged subscription; null until SubscribeToTargetValueChanged runs
    /// with a Target.
    /// </summary>
    private IDisposable? _subscription;

    public TextViewTextTargetDataBinding(TextView target, BindingMode mode) : base(target, mode) { }

    public static void Register(ITargetDataBindingFactory registry)
    {
        registry.Register("Text",
         (TextView target, BindingMode mode) =>
            new TextViewTextTargetDataBinding(target, mode));
    }

    protected override void SetTargetValueImpl(string value)
    {
        // Android raises text-change callbacks on every Text assignment. The equality check
        // therefore keeps text the binding just set from being sent straight back through
        // AfterChanged.
        if (Target is not null && Target.Text != value)
            Target.Text = value;
    }

    protected override void SubscribeToTargetValueChanged()
    {
        base.SubscribeToTargetValueChanged();

        if (Target is null)
            return;

        // The add and remove lambdas let the extension attach the handler now and detach it when
        // the returned handle is disposed in Dispose.
        _subscription = Target.SubscribeToEvent<TextView, Android.Text.AfterTextChangedEventArgs, EventHandler<Android.Text.AfterTextChangedEventArgs>>(
            AfterChanged,
            (storage, handler) => storage.AfterTextChanged += handler,
            (storage, handler) => storage.AfterTextChanged -= handler);
    }

    private void AfterChanged(object sender, Android.Text.AfterTextChangedEventArgs args)
    {
        // Sends the view's current Text, not anything from args, to SetterAction.
        if (Target is not null)
            SetterAction?.Invoke(Target.Text);
    }

    public override void Dispose()
    {
        _subscription?.Dispose();
        // Nulling the field makes a repeat Dispose do nothing.
        _subscription = null;
    }
}
