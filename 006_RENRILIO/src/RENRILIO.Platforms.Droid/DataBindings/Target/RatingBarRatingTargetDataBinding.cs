/*
 * Binds a RatingBar's float rating with whatever mode the factory passes, registered under the key
 * "Rating". Values from the binding are written only when they differ from the current rating.
 * User changes come back through the RatingBarChange event, and the handle for that subscription
 * is kept in _subscription and disposed in Dispose.
 */
using Android.Widget;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;
using RENRILIO.DataBindings.Bindings.Factories;
using RENRILIO.Extensions;

namespace RENRILIO.Platforms.Droid.DataBindings.Target;

public class RatingBarRatingTargetDataBinding : BaseTargetDataBinding<RatingBar, float>
{
    /// <summary>
    /// Handle returned by SubscribeToEvent; it stays null until SubscribeToTargetValueChanged runs
    /// with a Target present.
    /// </summary>
    private IDisposable? _subscription;

    public RatingBarRatingTargetDataBinding(RatingBar target, BindingMode mode) : base(target, mode) { }

    public static void Register(ITargetDataBindingFactory registry)
    {
        registry.Register("Rating",
         (RatingBar target, BindingMode mode) =>
            new RatingBarRatingTargetDataBinding(target, mode));
    }

    protected override void SetTargetValueImpl(float value)
    {
        // Skips a null Target and leaves the bar alone when the rating already matches.
        if (Target is not null && Target.Rating != value)
            Target.Rating = value;
    }

    protected override void SubscribeToTargetValueChanged()
    {
        base.SubscribeToTargetValueChanged();

        if (Target is null)
            return;

        // Passes the handler plus an add and a remove lambda for RatingBarChange. The returned
        // IDisposable is kept so Dispose can end the subscription.
        _subscription = Target.SubscribeToEvent<RatingBar, RatingBar.RatingBarChangeEventArgs, EventHandler<RatingBar.RatingBarChangeEventArgs>>(
            OnRatingBarChanged,
            (storage, handler) => storage.RatingBarChange += handler,
            (storage, handler) => storage.RatingBarChange -= handler);
    }

    private void OnRatingBarChanged(object sender, RatingBar.RatingBarChangeEventArgs args)
    {
        // The rating is read from the view rather than from args before it is handed to
        // SetterAction.
        if (Target is not null)
            SetterAction?.Invoke(Target.Rating);
    }

    public override void Dispose()
    {
        _subscription?.Dispose();
        // Nulling the field makes a second Dispose do nothing.
        _subscription = null;
    }
}
