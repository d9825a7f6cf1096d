/*
 * One-way binding named EditTextFocusLost that runs a bound ICommand whenever the EditText loses
 * focus. Each new value replaces the stored command and renews a weak FocusChange subscription.
 * Disposing the binding releases that subscription.
 */
using System;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.WeakSubscription;

namespace Assistant.Droid.Bindings
{
    public class EditTextFocusLostBinding : MvxConvertingTargetBinding<EditText, ICommand>
    {
        private IDisposable _focusChangedSubscription;
        private ICommand _onFocusLostCommand;

        public EditTextFocusLostBinding(EditText target)
        : base(target)
        {
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            IMvxTargetBinding CreateBinding(EditText editText) => new EditTextFocusLostBinding(editText);
            var factory = new MvxCustomBindingFactory<EditText>("EditTextFocusLost", CreateBinding);
            registry.RegisterFactory(factory);
        }

        protected override void SetValueImpl(EditText target, ICommand value)
        {
            if (Target == null)
                return;

            _onFocusLostCommand = value;
            // The earlier subscription is disposed before subscribing again. Repeated sets
            // therefore keep one handler, and the command fires once per focus loss.
            _focusChangedSubscription?.Dispose();
            _focusChangedSubscription = Target.WeakSubscribe<View, View.FocusChangeEventArgs>(nameof(Target.FocusChange), HandleLostFocus);
        }

        private void HandleLostFocus(object sender, View.FocusChangeEventArgs e)
        {
            // Gaining focus is ignored. The command runs with a null parameter, and CanExecute is
            // not consulted.
            if (!e.HasFocus)
                _onFocusLostCommand?.Execute(null);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                // The field is set to null so that a later Dispose call has nothing left to
                // release.
                _focusChangedSubscription?.Dispose();
                _focusChangedSubscription = null;
            }

            base.Dispose(isDisposing);
        }
    }
}
