/*
 * Directions a data binding can carry values: to the source, to the target, or both.
 */
namespace RENRILIO.DataBindings.Bindings.Enums;

public enum BindingMode
{
    OneWayToSource,
    OneWayToTarget,
    TwoWay
}
