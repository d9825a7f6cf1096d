/*
 * Sets a view's margins from an int pushed in by the binding. One of five key constants chooses
 * which margin changes: all four sides, top, bottom, start or end. Register is called once per
 * key, and each binding created under a key stores it in _marginKey for SetTargetValueImpl to
 * switch on. The value passes through ToDp, is written into the view's MarginLayoutParams, and the
 * params are assigned back.
 */
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;
using RENRILIO.DataBindings.Bindings.Factories;
using RENRILIO.UI.Platforms.Droid.Extensions;

namespace RENRILIO.Platforms.Droid.DataBindings.Target;

public class ViewMarginTargetDataBinding : BaseTargetDataBinding<Android.Views.View, int>
{
    /// <summary>
    /// Each key's text equals its own constant name. The keys serve both as registration keys and
    /// as the switch cases that pick the margin.
    /// </summary>
    public const string ViewMarginTargetDataBindingMarginKey = nameof(ViewMarginTargetDataBindingMarginKey);
    public const string ViewMarginTargetDataBindingTopMarginKey = nameof(ViewMarginTargetDataBindingTopMarginKey);
    public const string ViewMarginTargetDataBindingBottomMarginKey = nameof(ViewMarginTargetDataBindingBottomMarginKey);
    public const string ViewMarginTargetDataBindingStartMarginKey = nameof(ViewMarginTargetDataBindingStartMarginKey);
    public const string ViewMarginTargetDataBindingEndMarginKey = nameof(ViewMarginTargetDataBindingEndMarginKey);

    /// <summary>
    /// Decides which margin this binding writes; it is set once from the key the binding was
    /// registered under.
    /// </summary>
    private readonly string _marginKey;

    public ViewMarginTargetDataBinding(
        Android.Views.View target,
        string marginKey) : base(target, BindingMode.OneWayToSource)
    {
        _marginKey = marginKey;
    }

    /// <summary>
    /// The key is captured in the factory lambda, so bindings made under it update only that
    /// margin. A key that is none of the five constants gives a binding whose setter changes no
    /// margin.
    /// </summary>
    public static void Register(ITargetDataBindingFactory registry, string key)
    {
        registry.Register<Android.Views.View, int>(
            key,
            (Android.Views.View target, BindingMode mode) =>
                new ViewMarginTargetDataBinding(target, key));
    }

    protected override void SetTargetValueImpl(int value)
    {
        var targetView = Target!;

        // Views whose LayoutParameters are null or carry no margins are left untouched.
        if (
            targetView.LayoutParameters is not Android.Views.ViewGroup.MarginLayoutParams marginLayoutParams)
            return;

        var marginValue = value.ToDp();

        switch (_marginKey)
        {
            case ViewMarginTargetDataBindingMarginKey:
                // SetMargins takes left, top, right and bottom, and all four get the same
                // converted value.
                marginLayoutParams.SetMargins(marginValue, marginValue, marginValue, marginValue);
                break;
            case ViewMarginTargetDataBindingTopMarginKey:
                marginLayoutParams.TopMargin = marginValue;
                break;
            case ViewMarginTargetDataBindingBottomMarginKey:
                marginLayoutParams.BottomMargin = marginValue;
                break;
            case ViewMarginTargetDataBindingEndMarginKey:
                marginLayoutParams.MarginEnd = marginValue;
                break;
            case ViewMarginTargetDataBindingStartMarginKey:
                marginLayoutParams.MarginStart = marginValue;
                break;
        }

        // Assigning the params back makes the view request a new layout. Changing fields on the
        // object alone does not trigger that.
        targetView.LayoutParameters = marginLayoutParams;
    }

    public override void Dispose()
    {
    }
}
