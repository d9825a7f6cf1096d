/*
 * Binds INotifyPropertyChanged view models to Android views through chained extension calls on
 * DataBinding. CreateDataBinding pairs a source with a view, and most Bind methods then take one
 * of three paths. The first runs a local update function against the view right away, then
 * registers it with BindProperty under the source property's name so it runs again on change. The
 * second hands BindProperty an expression, a getter, a setter and a factory for a target binding
 * that GetTargetBindingFor picks by string key and mode. The third hands the work to
 * BindPropertyWithConverter. The localization methods instead set text once from the source's
 * ResourceManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Resources;
using System.Windows.Input;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using RENRILIO.DataBindings.Bindings;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Converters.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;
using RENRILIO.Extensions;
using RENRILIO.Localization.ViewModels;
using RENRILIO.UI.Platforms.Droid.Listeners;
using RENRILIO.Wrappers;
using Java.Lang;
using MvvmCross.DroidX.RecyclerView;
using ComponentModel = System.ComponentModel;
using Exception = System.Exception;
using StringComparer = System.StringComparer;

namespace RENRILIO.Platforms.Droid.Extensions;

/// <summary>
/// Static holder for the extensions. It keeps no state of its own; per-binding state lives only in
/// closures, such as the command and subscription captured in BindClickToCommand.
/// </summary>
public static class DataBindingExtensions
{
    /// <summary>
    /// Entry point of a binding chain. The constraints require, at compile time, a source that
    /// raises PropertyChanged and a target that is an Android View; the Bind methods below are then
    /// called on the returned object.
    /// </summary>
    public static DataBinding<TSource, TTarget> CreateDataBinding<TSource, TTarget>(this TSource source, TTarget target)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TTarget : View
    {
        return new DataBinding<TSource, TTarget>(source, target);
    }

    /// <summary>
    /// Enables the view only while the command read from the source can execute, and runs that
    /// command on click. The command is read again whenever the source reports the named property
    /// changed. Example: a command property that goes from null to a command whose CanExecute is
    /// true moves the view from disabled to enabled, and later CanExecuteChanged events keep
    /// Enabled in step.
    /// </summary>
    public static DataBinding<TSource, TTarget> BindClickToCommand<TSource, TTarget>(
        this DataBinding<TSource, TTarget> dataBinding,
        Expression<Func<TSource, ICommand>> propertyNameExpression,
        Func<TSource, ICommand> getCommandFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TTarget : View
    {
        // Setup runs inside SafeExecutionWrapper.Wrap, tagged with the method name, and whatever
        // Wrap returns is what the caller receives and chains on.
        return SafeExecutionWrapper.Wrap(() =>
        {
            // Latest command read from the source. UpdateCommandStatus and OnCanExecuteChanged
            // share it, so the handler queries whichever command was stored last.
            ICommand? command = null;
            // Handle for the current CanExecuteChanged subscription. It is disposed before each
            // new subscription and again by the clear action, and stays null while there is no
            // command.
            IDisposable? subscription = null;

            // Reads the command again, drops the old subscription, subscribes to the new command
            // and recomputes Enabled. It runs once during setup and again from the change handler
            // registered below.
            void UpdateCommandStatus()
            {
                command = getCommandFunc(dataBinding.Source);
                // Disposing and then nulling means that if the new command is null, or subscribing
                // throws, no handle to the replaced command is kept.
                subscription?.Dispose();
                subscription = null;
                // With command?. a null command skips subscription and leaves the handle null. The
                // two lambdas tell SubscribeToEvent how to attach and detach OnCanExecuteChanged
                // on the command's CanExecuteChanged event.
                subscription = command?.SubscribeToEvent(OnCanExecuteChanged,
                    (owner, handler) => owner.CanExecuteChanged += handler,
                    (owner, handler) => owner.CanExecuteChanged -= handler);
                // Comparing the nullable bool to true maps a null command to false, so the view
                // stays disabled until a command exists. CanExecute is asked with a null
                // parameter, matching the null passed to Execute on click.
                dataBinding.Target.Enabled = command?.CanExecute(null) == true;
            }

            // Handler for CanExecuteChanged. It ignores the sender and the arguments and asks
            // whichever command is captured at that moment.
            void OnCanExecuteChanged(object? sender, System.EventArgs e)
            {
                dataBinding.Target.Enabled = command?.CanExecute(null) == true;
            }

            // The first call sets Enabled and subscribes before any property change arrives, so
            // the view starts in the right state.
            UpdateCommandStatus();
            //Getting current value by property name
            var propertyName = propertyNameExpression.Body.ToString()
                .Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

            // propertyName, built above, is the lambda's text with the parameter prefix removed.
            // For s => s.SaveCommand, Body.ToString() gives "s.SaveCommand", and removing "s."
            // leaves "SaveCommand". The handler discards its arguments and reruns
            // UpdateCommandStatus inside its own Wrap, separate from the setup wrap.
            dataBinding.BindProperty(propertyName, (_, _) =>
            {
                SafeExecutionWrapper.Wrap(() => { UpdateCommandStatus(); }, nameof(BindClickToCommand));
            });

            // The listener fetches the command from the source at click time rather than using the
            // captured one, and calls Execute with a null parameter. A null command makes the
            // click do nothing.
            dataBinding.Target.SetOnClickListener(new ViewOnClickListener(
                clickAction: _ => { getCommandFunc(dataBinding.Source)?.Execute(null); }));

            // Register unsubscribe action
            dataBinding.AddClearBindingAction(() =>
            {
                // Detaches the click listener and the CanExecuteChanged subscription. This is only
                // registered through AddClearBindingAction here, not run now.
                dataBinding.Target.SetOnClickListener(null);
                subscription?.Dispose();
                subscription = null;
            });

            // This method returns dataBinding itself, whereas the property binders return what
            // BindProperty returns.
            return dataBinding;
        }, nameof(BindClickToCommand));
    }

    /// <summary>
    /// Maps a bool from the source to Visibility: true shows the view, and false sets Gone, which
    /// also gives up its layout space. The getter supplies the value, while the expression only
    /// names the property whose notifications trigger an update, so both should point at the same
    /// property.
    /// </summary>
    public static DataBinding<TSource, TTarget> BindVisibleProperty<TSource, TTarget, TProperty>(
        this DataBinding<TSource, TTarget> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, bool> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TTarget : View
    {
        return SafeExecutionWrapper.Wrap(() =>
        {
            // Reads through the getter on every call, so each update uses the source's current
            // value rather than anything carried by the event.
            void UpdateTargetProperty() //Declaring local function to update target property
            {
                var sourcePropertyValue = sourcePropertyGetterFunc(dataBinding.Source);
                dataBinding.Target.Visibility = sourcePropertyValue ? ViewStates.Visible : ViewStates.Gone;
            }

            //Setting initial value
            UpdateTargetProperty();

            //Getting current value by property name
            var propertyName = propertyNameExpression.Body.ToString()
                .Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

            // The name comes from the expression text: s => s.IsBusy gives "IsBusy". The handler
            // ignores the sender and event arguments and reruns UpdateTargetProperty inside its
            // own Wrap.
            return dataBinding.BindProperty(propertyName, (_, _) =>
            {
                SafeExecutionWrapper.Wrap(() => { UpdateTargetProperty(); }, nameof(BindVisibleProperty));
            });
        }, nameof(BindVisibleProperty));
    }

    /// <summary>
    /// Feeds an IEnumerable from the source into MvxRecyclerView.ItemsSource. The collection
    /// reference is replaced on setup and on each notification for the named property.
    /// </summary>
    public static DataBinding<TSource, TTarget> BindItemsSourceProperty<TSource, TTarget, TProperty>(this
            DataBinding<TSource, TTarget> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, IEnumerable?> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TTarget : MvxRecyclerView
    {
        return SafeExecutionWrapper.Wrap(() =>
        {
            void UpdateTargetProperty() //Declaring local function to update target property
            {
                var sourcePropertyValue = sourcePropertyGetterFunc(dataBinding.Source);
                // A null result from the getter is passed straight to ItemsSource.
                dataBinding.Target.ItemsSource = sourcePropertyValue;
            }

            //Setting initial value
            UpdateTargetProperty();

            //Getting current value by property name
            var propertyName = propertyNameExpression.Body.ToString()
                .Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

            return dataBinding.BindProperty(propertyName, (_, _) =>
            {
                SafeExecutionWrapper.Wrap(() => { UpdateTargetProperty(); }, nameof(BindItemsSourceProperty));
            });
        }, nameof(BindItemsSourceProperty));
    }

    /// <summary>
    /// Assigns the source's ICommand to MvxRecyclerView.ItemClick, so item taps go to whichever
    /// command the source exposes at the last update.
    /// </summary>
    public static DataBinding<TSource, TTarget> BindSelectionCommand<TSource, TTarget, TProperty>(this
            DataBinding<TSource, TTarget> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, ICommand?> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TTarget : MvxRecyclerView
    {
        return SafeExecutionWrapper.Wrap(() =>
        {
            void UpdateTargetProperty() //Declaring local function to update target property
            {
                var sourcePropertyValue = sourcePropertyGetterFunc(dataBinding.Source);
                // A null getter result sets ItemClick to null.
                dataBinding.Target.ItemClick = sourcePropertyValue;
            }

            //Setting initial value
            UpdateTargetProperty();

            //Getting current value by property name
            var propertyName = propertyNameExpression.Body.ToString()
                .Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

            return dataBinding.BindProperty(propertyName, (_, _) =>
            {
                SafeExecutionWrapper.Wrap(() => { UpdateTargetProperty(); }, nameof(BindSelectionCommand));
            });
        }, nameof(BindSelectionCommand));
    }

    /// <summary>
    /// Inverse of BindVisibleProperty: true hides the view and false shows it.
    /// </summary>
    public static DataBinding<TSource, TTarget> BindHiddenProperty<TSource, TTarget, TProperty>(
        this DataBinding<TSource, TTarget> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, bool> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TTarget : View
    {
        return SafeExecutionWrapper.Wrap(() =>
        {
            void UpdateTargetProperty() //Declaring local function to update target property
            {
                var sourcePropertyValue = sourcePropertyGetterFunc(dataBinding.Source);
                // Example: IsLoading true gives Gone, and IsLoading false gives Visible.
                dataBinding.Target.Visibility = sourcePropertyValue ? ViewStates.Gone : ViewStates.Visible;
            }

            //Setting initial value
            UpdateTargetProperty();

            //Getting current value by property name
            var propertyName = propertyNameExpression.Body.ToString()
                .Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

            return dataBinding.BindProperty(propertyName, (_, _) =>
            {
                SafeExecutionWrapper.Wrap(() => { UpdateTargetProperty(); }, nameof(BindHiddenProperty));
            });
        }, nameof(BindHiddenProperty));
    }

    /// <summary>
    /// Copies a float from the source into View.Alpha on setup and on each notification. Android
    /// treats 0 as fully transparent and 1 as fully opaque, and the value is passed through as is.
    /// </summary>
    public static DataBinding<TSource, TTarget> BindAlphaProperty<TSource, TTarget, TProperty>(
        this DataBinding<TSource, TTarget> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, float> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TTarget : View
    {
        return SafeExecutionWrapper.Wrap(() =>
        {
            void UpdateTargetProperty() //Declaring local function to update target property
            {
                var sourcePropertyValue = sourcePropertyGetterFunc(dataBinding.Source);
                dataBinding.Target.Alpha = sourcePropertyValue;
            }

            //Setting initial value
            UpdateTargetProperty();

            //Getting current value by property name
            var propertyName = propertyNameExpression.Body.ToString()
                .Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

            //Register and return default (_) handler
            return dataBinding.BindProperty(propertyName, (_, _) =>
            {
                SafeExecutionWrapper.Wrap(() => { UpdateTargetProperty(); }, nameof(BindAlphaProperty));
            });
        }, nameof(BindAlphaProperty));
    }

    /// <summary>
    ///     Calls Target.Enabled = true when source property value is true; otherwise Target.Enabled = false.
    /// </summary>
    /// <typeparam name="TSource">Source(Where from binding reads) dataBinding type.</typeparam>
    /// <typeparam name="TView">An android view on which we call Enabled property.</typeparam>
    /// <typeparam name="TProperty">Property name.</typeparam>
    /// <param name="dataBinding">Source://View...</param>
    /// <param name="propertyNameExpression">An expression that points to a tracking source property</param>
    /// <param name="sourcePropertyGetterFunc">
    ///     Source property value getter delegate. Always used to retrieve value from
    ///     <param name="dataBinding">Source</param> .
    /// </param>
    /// <returns></returns>
    public static DataBinding<TSource, TView> BindEnabledProperty<TSource, TView, TProperty>(
        this DataBinding<TSource, TView> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, bool> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TView : View
    {
        // Unlike its siblings, this method builds the name from a MemberExpression rather than
        // from the expression text. It requires the lambda body to be a member access and takes
        // the last member's name: s => s.Form.IsValid gives "IsValid". Any other body throws
        // ArgumentException inside the wrap.
        return SafeExecutionWrapper.Wrap(() =>
        {
            void UpdateTargetProperty() //Declaring local function to update target property
            {
                var sourcePropertyValue = sourcePropertyGetterFunc(dataBinding.Source);
                // Enabled follows the getter's bool directly, with no inversion.
                dataBinding.Target.Enabled = sourcePropertyValue;
            }

            //Setting initial value
            UpdateTargetProperty();

            //Getting current value by property name
            var propertyName = propertyNameExpression.Body is not MemberExpression member
                ? throw new ArgumentException("Failed to cast Expression to member expression")
                : member.Member.Name;

            // The handler reads the source again through the getter, so Enabled is set from the
            // current value, not from the event.
            return dataBinding.BindProperty(propertyName, (_, _) =>
            {
                SafeExecutionWrapper.Wrap(() => { UpdateTargetProperty(); }, nameof(BindEnabledProperty));
            });
        }, nameof(BindEnabledProperty));
    }

    /// <summary>
    /// Writes a nullable string from the source into TextView.Hint on setup and on each change of
    /// the named property. A null hint is passed through unchanged.
    /// </summary>
    public static DataBinding<TSource, TTarget> BindHintProperty<TSource, TTarget, TProperty>(
        this DataBinding<TSource, TTarget> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, string?> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TTarget : Android.Widget.TextView
    {
        return SafeExecutionWrapper.Wrap(() =>
        {
            void UpdateTargetProperty() //Declaring local function to update target property
            {
                var sourcePropertyValue = sourcePropertyGetterFunc(dataBinding.Source);
                // Hint, not Text, is set here, so the hint shows only while the view has no text
                // of its own.
                dataBinding.Target.Hint = sourcePropertyValue;
            }

            //Setting initial value
            UpdateTargetProperty();

            //Getting current value by property name
            var propertyName = propertyNameExpression.Body.ToString()
                .Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

            return dataBinding.BindProperty(propertyName, (_, _) =>
            {
                SafeExecutionWrapper.Wrap(() => { UpdateTargetProperty(); }, nameof(BindHintProperty));
            });
        }, nameof(BindHintProperty));
    }

    /// <summary>
    /// Text binding with a getter and a setter. The effective mode depends on the runtime type of
    /// the target, not only on the mode argument.
    /// </summary>
    public static DataBinding<TSource, Android.Widget.TextView> BindTextProperty<TSource, TProperty>(
        this DataBinding<TSource, Android.Widget.TextView> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, string> sourcePropertyGetterFunc,
        Action<TSource, string> sourcePropertySetterAction,
        BindingMode mode = BindingMode.TwoWay)
        where TSource : ComponentModel.INotifyPropertyChanged
    {
        return SafeExecutionWrapper.Wrap(() =>
        {
            // Force to OneWayToSource mode because on this platform you cant get text value from UI element
            var correctMode = dataBinding.Target is EditText ? mode : BindingMode.OneWayToSource;

            // Example: a plain TextView with the default TwoWay ends up with OneWayToSource, while
            // an EditText keeps TwoWay. BindProperty receives the expression itself, and the
            // target binding is supplied as a delegate that looks it up under the "Text" key.
            return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc,
                sourcePropertySetterAction,
                () => dataBinding.GetTargetBindingFor<TSource, Android.Widget.TextView, string>(
                    "Text", correctMode));
        }, nameof(BindTextProperty));
    }

    /// <summary>
    ///     Simplified variant that does NOT read value from target control. In this scenario binding works in
    ///     <see cref="BindingMode.OneWayToSource" /> mode even if is set as <see cref="BindingMode.TwoWay" />
    /// </summary>
    /// <param name="dataBinding"></param>
    /// <param name="propertyNameExpression"></param>
    /// <param name="sourcePropertyGetterFunc"></param>
    /// <typeparam name="TSource"></typeparam>
    /// <typeparam name="TProperty"></typeparam>
    /// <returns></returns>
    public static DataBinding<TSource, Android.Widget.TextView> BindTextProperty<TSource, TProperty>(
        this DataBinding<TSource, Android.Widget.TextView> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, string> sourcePropertyGetterFunc) where TSource : ComponentModel.INotifyPropertyChanged
    {
        // No-op setter that fills BindProperty's setter parameter. Because it does nothing, values
        // from the view never reach the source in this overload.
        void EmptyAction(TSource source, string value)
        {
        }

        // This overload is not wrapped in SafeExecutionWrapper, so an exception thrown during
        // setup propagates to the caller.
        return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc, EmptyAction,
            () => dataBinding.GetTargetBindingFor<TSource, Android.Widget.TextView, string>("Text",
                BindingMode.OneWayToSource));
    }

    /// <summary>
    /// Binds an ICharSequence, which can carry spans such as styled runs, instead of a plain
    /// string. The target side is looked up under the "TextViewTextFormattedTargetDataBinding" key.
    /// </summary>
    public static DataBinding<TSource, Android.Widget.TextView> BindTextFormattedProperty<TSource, TProperty>(
        this DataBinding<TSource, Android.Widget.TextView> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, ICharSequence> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
    {
        return SafeExecutionWrapper.Wrap(() =>
        {
            // Same no-op setter as the plain-text overload: the view is written to but never read
            // back.
            void EmptyAction(TSource source, ICharSequence value)
            {
            }

            return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc, EmptyAction,
                () => dataBinding
                    .GetTargetBindingFor<TSource, Android.Widget.TextView, ICharSequence>(
                        "TextViewTextFormattedTargetDataBinding", BindingMode.OneWayToSource));
        }, nameof(BindTextFormattedProperty));
    }

    /// <summary>
    /// RatingBar binding that keeps the caller's mode, TwoWay by default, so the setter can carry
    /// user ratings back into the source. The expression is typed to float, matching the getter and
    /// the setter.
    /// </summary>
    public static DataBinding<TSource, RatingBar> BindRatingProperty<TSource>(
        this DataBinding<TSource, RatingBar> dataBinding,
        Expression<Func<TSource, float>> propertyNameExpression,
        Func<TSource, float> sourcePropertyGetterFunc,
        Action<TSource, float> sourcePropertySetterAction,
        BindingMode mode = BindingMode.TwoWay)
        where TSource : ComponentModel.INotifyPropertyChanged
    {
        // The whole BindProperty call is the wrapped body, so Wrap's result is returned directly.
        return SafeExecutionWrapper.Wrap(() => dataBinding.BindProperty(propertyNameExpression,
            sourcePropertyGetterFunc,
            sourcePropertySetterAction,
            () => dataBinding.GetTargetBindingFor<TSource, RatingBar, float>("Rating", mode)),
            nameof(BindRatingProperty));
    }

    /// <summary>
    /// Sets an ImageView picture from an int resource id held by the source, through the target
    /// binding registered under "ImageViewResourceIdTargetDataBinding". Values only flow to the
    /// view.
    /// </summary>
    public static DataBinding<TSource, ImageView> BindImageResourceIdProperty<TSource, TProperty>(
        this DataBinding<TSource, ImageView> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, int> sourcePropertyGetterFunc) where TSource : ComponentModel.INotifyPropertyChanged
    {
        void EmptyAction(TSource source, int value)
        {
        }

        // Not wrapped in SafeExecutionWrapper, like the other resource bindings below.
        return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc, EmptyAction,
            () => dataBinding.GetTargetBindingFor<TSource, ImageView, int>(
                "ImageViewResourceIdTargetDataBinding", BindingMode.OneWayToSource));
    }

    /// <summary>
    /// Same as the id variant, but the source supplies a resource name as a string, which is handed
    /// to the target binding registered under "ImageViewResourceNameTargetDataBinding".
    /// </summary>
    public static DataBinding<TSource, ImageView> BindImageResourceNameProperty<TSource, TProperty>(
        this DataBinding<TSource, ImageView> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, string> sourcePropertyGetterFunc) where TSource : ComponentModel.INotifyPropertyChanged
    {
        void EmptyAction(TSource source, string value)
        {
        }

        return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc, EmptyAction,
            () => dataBinding.GetTargetBindingFor<TSource, ImageView, string>(
                "ImageViewResourceNameTargetDataBinding", BindingMode.OneWayToSource));
    }

    /// <summary>
    /// ImageButton overload of the resource-id binding. It uses an ImageButton-specific key and
    /// ImageButton as the view type argument.
    /// </summary>
    public static DataBinding<TSource, ImageButton> BindImageResourceIdProperty<TSource, TProperty>(
        this DataBinding<TSource, ImageButton> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, int> sourcePropertyGetterFunc) where TSource : ComponentModel.INotifyPropertyChanged
    {
        void EmptyAction(TSource source, int value)
        {
        }

        return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc, EmptyAction,
            () => dataBinding.GetTargetBindingFor<TSource, ImageButton, int>(
                "ImageButtonResourceIdTargetDataBinding", BindingMode.OneWayToSource));
    }

    public static DataBinding<TSource, ImageButton> BindImageResourceNameProperty<TSource, TProperty>(
        this DataBinding<TSource, ImageButton> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, string> sourcePropertyGetterFunc) where TSource : ComponentModel.INotifyPropertyChanged
    {
        void EmptyAction(TSource source, string value)
        {
        }

        // Here ImageButton is the view type argument, while the key is the same one the ImageView
        // resource-name overload uses. ImageButton derives from ImageView on Android.
        return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc, EmptyAction,
            () => dataBinding.GetTargetBindingFor<TSource, ImageButton, string>(
                "ImageViewResourceNameTargetDataBinding", BindingMode.OneWayToSource));
    }

    /// <summary>
    /// Sets Text once from the source's ResourceManager, with propertyName used directly as the
    /// resource key. No change handler is registered, so the text is not refreshed later.
    /// </summary>
    public static DataBinding<TSource, TextView> BindLocalizationId<TSource>(
        this DataBinding<TSource, TextView> dataBinding, string propertyName,
        bool isUpperCase = false)
        where TSource : IResourceOwner, ComponentModel.INotifyPropertyChanged
    {
        SafeExecutionWrapper.Wrap(() =>
        {
            var manager = dataBinding.Source.ResourceManager;
            // ResourceManager.GetString returns null for a missing key, and the ?. below keeps
            // that null through the upper-casing, so a missing key leaves the view with null text.
            var textValue = manager.GetString(propertyName);
            // ToUpper uses the current culture's casing rules. Example: "Save" becomes "SAVE".
            var localisation = isUpperCase ? textValue?.ToUpper() : textValue;

            dataBinding.Target.Text = localisation;
        }, nameof(BindLocalizationId));

        // The binding is returned as is; this method registers nothing on it.
        return dataBinding;
    }

    /// <summary>
    /// Hint counterpart of BindLocalizationId: the same one-time lookup and optional upper-casing,
    /// written to TextView.Hint instead of Text.
    /// </summary>
    public static DataBinding<TSource, TextView> BindHintLocalizationId<TSource>(
        this DataBinding<TSource, TextView> dataBinding, string propertyName,
        bool isUpperCase = false)
        where TSource : IResourceOwner, ComponentModel.INotifyPropertyChanged
    {
        SafeExecutionWrapper.Wrap(() =>
        {
            var manager = dataBinding.Source.ResourceManager;
            var textValue = manager.GetString(propertyName);
            var hint = isUpperCase ? textValue?.ToUpper() : textValue;

            dataBinding.Target.Hint = hint;
        }, nameof(BindHintLocalizationId));

        return dataBinding;
    }

    /// <summary>
    /// Using this extension currently is causing problem in Mono.Debug as after debug over platform project VB.Interaction is not resolving properly
    /// </summary>
    /// <typeparam name="TSource"></typeparam>
    /// <typeparam name="TProperty"></typeparam>
    /// <param name="dataBinding"></param>
    /// <param name="propertyNameExpression"></param>
    /// <param name="isUpperCase"></param>
    /// <returns></returns>
    public static DataBinding<TSource, TextView> BindHintLocalizationId<TSource, TProperty>(
        this DataBinding<TSource, TextView> dataBinding,
        Expression<Func<Microsoft.VisualBasic.Strings, TProperty>> propertyNameExpression,
        bool isUpperCase = false)
        where TSource : IResourceOwner, ComponentModel.INotifyPropertyChanged
    {
        // Only the text of the expression over Microsoft.VisualBasic.Strings is used. The
        // parameter prefix is removed from the body, and what remains becomes the resource key.
        SafeExecutionWrapper.Wrap(() =>
        {
            var propertyName = propertyNameExpression.Body.ToString()
                .Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

            // The string overload's return value becomes Wrap's result and is discarded here; the
            // method returns dataBinding below.
            return BindHintLocalizationId(dataBinding, propertyName, isUpperCase);
        }, nameof(BindHintLocalizationId));

        return dataBinding;
    }

    /// <summary>
    /// Using this extension currently is causing problem in Mono.Debug as after debug over platform project VB.Interaction is not resolving properly
    /// </summary>
    /// <typeparam name="TSource"></typeparam>
    /// <typeparam name="TProperty"></typeparam>
    /// <param name="dataBinding"></param>
    /// <param name="propertyNameExpression"></param>
    /// <param name="isUpperCase"></param>
    /// <returns></returns>
    public static DataBinding<TSource, TextView> BindLocalizationId<TSource, TProperty>(
        this DataBinding<TSource, TextView> dataBinding,
        Expression<Func<Microsoft.VisualBasic.Strings, TProperty>> propertyNameExpression,
        bool isUpperCase = false)
        where TSource : IResourceOwner, ComponentModel.INotifyPropertyChanged
    {
        // Text counterpart of the expression-based hint overload above. It builds the key the same
        // way and passes it to the string overload of BindLocalizationId.
        SafeExecutionWrapper.Wrap(() =>
        {
            var propertyName = propertyNameExpression.Body.ToString()
                .Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

            return BindLocalizationId(dataBinding, propertyName, isUpperCase);
        }, nameof(BindLocalizationId));

        return dataBinding;
    }

    /// <summary>
    /// Sets <see cref="View.BackgroundTintList"/> of binding target to the color returned from property binding.
    /// </summary>
    /// <typeparam name="TSource">Binding source object type.</typeparam>
    /// <typeparam name="TTarget">Binding target object type.</typeparam>
    /// <typeparam name="TProperty">Source property type.</typeparam>
    /// <param name="dataBinding"><see cref="DataBinding{TSource,TTarget}"/> object.</param>
    /// <param name="propertyNameExpression">Source property name expression.</param>
    /// <param name="sourcePropertyGetterFunc">Function used to read source property value.</param>
    /// <returns></returns>
    public static DataBinding<TSource, TTarget> BindBackgroundTintColorProperty<TSource, TTarget, TProperty>(
        this DataBinding<TSource, TTarget> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, Color> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TTarget : View
    {
        // Wraps the source Color in a single-color ColorStateList and applies it as
        // BackgroundTintList on setup and on each notification.
        return SafeExecutionWrapper.Wrap(() =>
        {
            void UpdateTargetProperty() //Declaring local function to update target property
            {
                var sourcePropertyValue = sourcePropertyGetterFunc(dataBinding.Source);
                // ColorStateList.ValueOf gives one color for every view state, so pressed, focused
                // and disabled states all share the tint.
                dataBinding.Target.BackgroundTintList = ColorStateList.ValueOf(sourcePropertyValue);
            }

            //Setting initial value
            UpdateTargetProperty();

            //Getting current value by property name
            var propertyName = propertyNameExpression.Body.ToString()
                .Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

            return dataBinding.BindProperty(propertyName, (_, _) =>
            {
                SafeExecutionWrapper.Wrap(() => { UpdateTargetProperty(); }, nameof(BindBackgroundTintColorProperty));
            });
        }, nameof(BindBackgroundTintColorProperty));
    }

    /// <inheritdoc cref="BindBackgroundTintColorProperty{TSource,TTarget,TProperty}"/>
    /// <inheritdoc cref="DataBinding{TSource,TTarget}.BindPropertyWithConverter{TSourceProperty,TTargetValue,TConverter}(System.Linq.Expressions.Expression{Func{TSource,TSourceProperty}},System.Func{TSource,TSourceProperty},System.Action{TTarget,TTargetValue},IDataBindingValueConverter{TSourceProperty,TTargetValue})"/>
    public static DataBinding<TSource, TTarget> BindBackgroundTintColorProperty<TSource, TSourceValue, TTarget, TProperty>(
        this DataBinding<TSource, TTarget> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, TSourceValue> sourcePropertyGetterFunc,
        IDataBindingValueConverter<TSourceValue, Color> bindingConverter)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TTarget : View
    {
        // Target setter handed to BindPropertyWithConverter. The converter turns the source value
        // into a Color first, and this function only applies it to the view.
        void UpdateTargetProperty(TTarget target, Color value)
        {
            target.BackgroundTintList = ColorStateList.ValueOf(value);
        }

        // Not wrapped in SafeExecutionWrapper. This overload takes a converter instance, while the
        // next one names the converter type as a type argument.
        return dataBinding.BindPropertyWithConverter(propertyNameExpression, sourcePropertyGetterFunc, UpdateTargetProperty, bindingConverter);
    }

    /// <inheritdoc cref="BindBackgroundTintColorProperty{TSource,TSourceValue,TTarget,TProperty}(RENRILIO.DataBindings.Bindings.DataBinding{TSource,TTarget},System.Linq.Expressions.Expression{System.Func{TSource,TProperty}},System.Func{TSource,TSourceValue},RENRILIO.DataBindings.Bindings.Converters.Abstract.IDataBindingValueConverter{TSourceValue,Android.Graphics.Color})"/>
    public static DataBinding<TSource, TTarget> BindBackgroundTintColorProperty<TSource, TSourceValue, TTarget, TProperty, TConverter>(
        this DataBinding<TSource, TTarget> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, TSourceValue> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TTarget : View
        where TConverter : class, IDataBindingValueConverter<TSourceValue, Color>
    {
        // Same setter as the converter-instance overload. Here the converter comes from the
        // TConverter type argument, which must be a class implementing the Color converter
        // interface.
        void UpdateTargetProperty(TTarget target, Color value)
        {
            target.BackgroundTintList = ColorStateList.ValueOf(value);
        }

        // The type arguments are written out because TConverter does not appear in any parameter
        // and cannot be inferred.
        return dataBinding.BindPropertyWithConverter<TProperty, TSourceValue, Color, TConverter>(propertyNameExpression, sourcePropertyGetterFunc, UpdateTargetProperty);
    }

    /// <summary>
    ///  Sets TextView color. Should be used instead of normal binding because this is most efficient method for updating colors
    /// </summary>
    /// <typeparam name="TSource"></typeparam>
    /// <typeparam name="TTarget"></typeparam>
    /// <typeparam name="TProperty"></typeparam>
    /// <param name="dataBinding"></param>
    /// <param name="propertyNameExpression"></param>
    /// <param name="sourcePropertyGetterFunc"></param>
    /// <returns></returns>
    public static DataBinding<TSource, Android.Widget.TextView> BindTextColorProperty<TSource, TProperty>(
        this DataBinding<TSource, Android.Widget.TextView> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, Color> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
    {
        // Sets the text color from a source Color on setup and on each notification of the named
        // property.
        return SafeExecutionWrapper.Wrap(() =>
        {
            void UpdateTargetProperty() //Declaring local function to update target property
            {
                var sourcePropertyValue = sourcePropertyGetterFunc(dataBinding.Source);
                // A single-color ColorStateList passed to SetTextColor makes every state,
                // including disabled, show the same color.
                var colors = ColorStateList.ValueOf(sourcePropertyValue);
                dataBinding.Target.SetTextColor(colors);
            }

            //Setting initial value
            UpdateTargetProperty();

            //Getting current value by property name
            var propertyName = propertyNameExpression.Body.ToString()
                .Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

            return dataBinding.BindProperty(propertyName, (_, _) =>
            {
                SafeExecutionWrapper.Wrap(() => { UpdateTargetProperty(); }, nameof(BindTextColorProperty));
            });
        }, nameof(BindTextColorProperty));
    }

    /// <inheritdoc cref="BindTextColorProperty{TSource,TProperty}"/>
    /// <inheritdoc cref="DataBinding{TSource,TTarget}.BindPropertyWithConverter{TSourceProperty,TTargetValue,TConverter}(System.Linq.Expressions.Expression{Func{TSource,TSourceProperty}},System.Func{TSource,TSourceProperty},System.Action{TTarget,TTargetValue},IDataBindingValueConverter{TSourceProperty,TTargetValue})"/>
    public static DataBinding<TSource, Android.Widget.TextView> BindTextColorProperty<TSource, TSourceValue, TProperty>(
        this DataBinding<TSource, Android.Widget.TextView> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, TSourceValue> sourcePropertyGetterFunc,
        IDataBindingValueConverter<TSourceValue, Color> bindingConverter)
        where TSource : ComponentModel.INotifyPropertyChanged
    {
        // Converter variant of the text color binding: the converter yields a Color, and this
        // setter wraps it in a ColorStateList before calling SetTextColor.
        void UpdateTargetProperty(Android.Widget.TextView target, Color value)
        {
            var colors = ColorStateList.ValueOf(value);
            target.SetTextColor(colors);
        }

        return dataBinding.BindPropertyWithConverter(propertyNameExpression, sourcePropertyGetterFunc, UpdateTargetProperty, bindingConverter);
    }

    /// <inheritdoc cref="BindBackgroundTintColorProperty{TSource,TSourceValue,TTarget,TProperty}(RENRILIO.DataBindings.Bindings.DataBinding{TSource,TTarget},System.Linq.Expressions.Expression{System.Func{TSource,TProperty}},System.Func{TSource,TSourceValue},RENRILIO.DataBindings.Bindings.Converters.Abstract.IDataBindingValueConverter{TSourceValue,Android.Graphics.Color})"/>
    public static DataBinding<TSource, Android.Widget.TextView> BindBackgroundTintColorProperty<TSource, TSourceValue, TProperty, TConverter>(
        this DataBinding<TSource, Android.Widget.TextView> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, TSourceValue> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TConverter : class, IDataBindingValueConverter<TSourceValue, Color>
    {
        // TextView-typed overload of the type-argument converter binding for the background tint.
        // It differs from the View overload only in fixing the target type.
        void UpdateTargetProperty(Android.Widget.TextView target, Color value)
        {
            target.BackgroundTintList = ColorStateList.ValueOf(value);
        }

        // Explicit type arguments again supply TConverter, which the parameters cannot infer.
        return dataBinding.BindPropertyWithConverter<TProperty, TSourceValue, Color, TConverter>(propertyNameExpression, sourcePropertyGetterFunc, UpdateTargetProperty);
    }

    /// <summary>
    ///  Sets ImageView Tint color.
    /// </summary>
    /// <typeparam name="TSource"></typeparam>
    /// <typeparam name="TProperty"></typeparam>
    /// <param name="dataBinding"></param>
    /// <param name="propertyNameExpression"></param>
    /// <param name="sourcePropertyGetterFunc"></param>
    /// <returns></returns>
    public static DataBinding<TSource, ImageView> BindImageTintColorProperty<TSource, TProperty>(
        this DataBinding<TSource, ImageView> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, Color> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
    {
        // Sets ImageView.ImageTintList from a source Color, so the tint applies to the drawable
        // rather than to the view's background.
        return SafeExecutionWrapper.Wrap(() =>
        {
            void UpdateTargetProperty() //Declaring local function to update target property
            {
                var sourcePropertyValue = sourcePropertyGetterFunc(dataBinding.Source);
                // A single-color state list again, so the image tint does not vary by state.
                dataBinding.Target.ImageTintList = ColorStateList.ValueOf(sourcePropertyValue);
            }

            //Setting initial value
            UpdateTargetProperty();

            //Getting current value by property name
            var propertyName = propertyNameExpression.Body.ToString()
                .Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

            return dataBinding.BindProperty(propertyName, (_, _) =>
            {
                SafeExecutionWrapper.Wrap(() => { UpdateTargetProperty(); }, nameof(BindImageTintColorProperty));
            });
        }, nameof(BindImageTintColorProperty));
    }

    /// <inheritdoc cref="BindImageTintColorProperty{TSource,TProperty}"/>
    /// <inheritdoc cref="DataBinding{TSource,TTarget}.BindPropertyWithConverter{TSourceProperty,TTargetValue,TConverter}(System.Linq.Expressions.Expression{Func{TSource,TSourceProperty}},System.Func{TSource,TSourceProperty},System.Action{TTarget,TTargetValue},IDataBindingValueConverter{TSourceProperty,TTargetValue})"/>
    public static DataBinding<TSource, Android.Widget.ImageView> BindImageTintColorProperty<TSource, TSourceValue, TProperty>(
        this DataBinding<TSource, Android.Widget.ImageView> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, TSourceValue> sourcePropertyGetterFunc,
        IDataBindingValueConverter<TSourceValue, Color> bindingConverter)
        where TSource : ComponentModel.INotifyPropertyChanged
    {
        // Converter variant for the image tint: the converted Color is wrapped in a ColorStateList
        // and set on the ImageView.
        void UpdateTargetProperty(Android.Widget.ImageView target, Color value)
        {
            target.ImageTintList = ColorStateList.ValueOf(value);
        }

        return dataBinding.BindPropertyWithConverter(propertyNameExpression, sourcePropertyGetterFunc, UpdateTargetProperty, bindingConverter);
    }

    /// <inheritdoc cref="BindImageTintColorProperty{TSource,TSourceValue,TProperty}(RENRILIO.DataBindings.Bindings.DataBinding{TSource,Android.Widget.ImageView},System.Linq.Expressions.Expression{System.Func{TSource,TProperty}},System.Func{TSource,TSourceValue},RENRILIO.DataBindings.Bindings.Converters.Abstract.IDataBindingValueConverter{TSourceValue,Android.Graphics.Color})"/>
    public static DataBinding<TSource, Android.Widget.ImageView> BindImageTintColorProperty<TSource, TSourceValue, TProperty, TConverter>(
        this DataBinding<TSource, Android.Widget.ImageView> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, TSourceValue> sourcePropertyGetterFunc)
        where TSource : ComponentModel.INotifyPropertyChanged
        where TConverter : class, IDataBindingValueConverter<TSourceValue, Color>
    {
        // Same setter for the type-argument converter form, where the converter is named by
        // TConverter instead of being passed in.
        void UpdateTargetProperty(Android.Widget.ImageView target, Color value)
        {
            target.ImageTintList = ColorStateList.ValueOf(value);
        }

        return dataBinding.BindPropertyWithConverter<TProperty, TSourceValue, Color, TConverter>(propertyNameExpression, sourcePropertyGetterFunc, UpdateTargetProperty);
    }

    /// <summary>
    /// Checked binding on a CompoundButton with the mode fixed at TwoWay, so the caller's setter is
    /// the path from user toggles back to the source. No SafeExecutionWrapper is used here.
    /// </summary>
    public static DataBinding<TSource, Android.Widget.CompoundButton> BindCheckedProperty<TSource, TProperty>(
        this DataBinding<TSource, Android.Widget.CompoundButton> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, bool> sourcePropertyGetterFunc,
        Action<TSource, bool> sourcePropertySetterAction) where TSource : ComponentModel.INotifyPropertyChanged
    {
        return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc, sourcePropertySetterAction,
            () => dataBinding.GetTargetBindingFor<TSource, Android.Widget.CompoundButton, bool>(
                "Checked", BindingMode.TwoWay));
    }

    /// <summary>
    /// The margin binders share one shape: an int from the source, a no-op setter and a View target
    /// binding chosen by key. This one uses "ViewMarginTargetDataBindingMarginKey"; the others
    /// differ only in the key.
    /// </summary>
    public static DataBinding<TSource, View> BindMarginProperty<TSource, TProperty>(
        this DataBinding<TSource, View> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, int> sourcePropertyGetterFunc) where TSource : ComponentModel.INotifyPropertyChanged
    {
        void EmptyAction(TSource source, int value)
        {
        }

        // OneWayToSource with a no-op setter, so the margin is only pushed to the view and never
        // read back.
        return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc, EmptyAction,
            () => dataBinding.GetTargetBindingFor<TSource, View, int>(
                "ViewMarginTargetDataBindingMarginKey", BindingMode.OneWayToSource));
    }

    /// <summary>
    /// Top-margin variant, keyed by "ViewMarginTargetDataBindingTopMarginKey".
    /// </summary>
    public static DataBinding<TSource, View> BindMarginTopProperty<TSource, TProperty>(
        this DataBinding<TSource, View> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, int> sourcePropertyGetterFunc) where TSource : ComponentModel.INotifyPropertyChanged
    {
        void EmptyAction(TSource source, int value)
        {
        }

        return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc, EmptyAction,
            () => dataBinding.GetTargetBindingFor<TSource, View, int>(
                "ViewMarginTargetDataBindingTopMarginKey", BindingMode.OneWayToSource));
    }

    /// <summary>
    /// Bottom-margin variant, keyed by "ViewMarginTargetDataBindingBottomMarginKey".
    /// </summary>
    public static DataBinding<TSource, View> BindMarginBottomProperty<TSource, TProperty>(
        this DataBinding<TSource, View> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, int> sourcePropertyGetterFunc) where TSource : ComponentModel.INotifyPropertyChanged
    {
        void EmptyAction(TSource source, int value)
        {
        }

        return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc, EmptyAction,
            () => dataBinding.GetTargetBindingFor<TSource, View, int>(
                "ViewMarginTargetDataBindingBottomMarginKey", BindingMode.OneWayToSource));
    }

    /// <summary>
    /// Start-margin variant, keyed by "ViewMarginTargetDataBindingStartMarginKey".
    /// </summary>
    public static DataBinding<TSource, View> BindMarginStartProperty<TSource, TProperty>(
        this DataBinding<TSource, View> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, int> sourcePropertyGetterFunc) where TSource : ComponentModel.INotifyPropertyChanged
    {
        void EmptyAction(TSource source, int value)
        {
        }

        return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc, EmptyAction,
            () => dataBinding.GetTargetBindingFor<TSource, View, int>(
                "ViewMarginTargetDataBindingStartMarginKey", BindingMode.OneWayToSource));
    }

    /// <summary>
    /// End-margin variant, keyed by "ViewMarginTargetDataBindingEndMarginKey", and like the rest it
    /// is not wrapped in SafeExecutionWrapper.
    /// </summary>
    public static DataBinding<TSource, View> BindMarginEndProperty<TSource, TProperty>(
        this DataBinding<TSource, View> dataBinding,
        Expression<Func<TSource, TProperty>> propertyNameExpression,
        Func<TSource, int> sourcePropertyGetterFunc) where TSource : ComponentModel.INotifyPropertyChanged
    {
        void EmptyAction(TSource source, int value)
        {
        }

        return dataBinding.BindProperty(propertyNameExpression, sourcePropertyGetterFunc, EmptyAction,
            () => dataBinding.GetTargetBindingFor<TSource, View, int>(
                "ViewMarginTargetDataBindingEndMarginKey", BindingMode.OneWayToSource));
    }
}
