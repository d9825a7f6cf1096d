/*
 * Synchronous MVVM commands on MvvmCross's command base, one generic over a typed parameter and
 * one parameterless. The object-typed ICommand members adapt whatever a binding passes. The
 * generic one maps null to default(TParameter) and wraps a failed cast in a HandledException,
 * which is handled rather than thrown. The parameterless one reports any non-null argument through
 * an ObsoleteException and then runs anyway. Execute rechecks the predicate itself, brackets the
 * call with IsExecuting true and false, and hands exceptions from the delegate to Handle.
 */
using RENRILIO.Authorization.Exceptions;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using MvvmCross.Commands;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace RENRILIO.Commands
{
    public class SafeCommand<TParameter> : MvxCommandBase, ISafeCommand<TParameter>, ICommand, INotifyPropertyChanged, IRaiseCanExecuteChanged
    {
        /// <summary>
        /// Required; ThrowIfNull in the constructor rejects null.
        /// </summary>
        private readonly Action<TParameter> execute;
        private readonly Func<TParameter, bool> canExecute;
        private bool isExecuting;

        public SafeCommand(Action<TParameter> execute, Func<TParameter, bool> canExecute = null)
        {
            execute.ThrowIfNull(nameof(execute));
            
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsExecuting
        {
            get => isExecuting;
            private set => SetProperty(ref isExecuting, value);
        }

        bool IRaiseCanExecuteChanged.ShouldAlwaysRaiseCECOnUserInterfaceThread
        {
            get => base.ShouldAlwaysRaiseCECOnUserInterfaceThread;
            set => base.ShouldAlwaysRaiseCECOnUserInterfaceThread = value;
        }

        public bool CanExecute(TParameter parameter)
            => canExecute == null || canExecute(parameter);

        public void Execute(TParameter parameter)
        {
            try
            {
                // Set true before the predicate check, so IsExecuting toggles even when the
                // predicate refuses and nothing runs.
                IsExecuting = true;

                // The predicate is checked again here, so calling Execute directly while the
                // command cannot execute does nothing.
                if (canExecute == null || canExecute(parameter))
                {
                    execute(parameter);
                }

            }
            catch (HandledException ex)
            {
                ex.Handle();
            }
            catch (Exception ex)
            {
                ex.Handle();
            }
            finally
            {
                IsExecuting = false;
            }
        }

        public bool CanExecute(object parameter)
        {
            // A null from the binding maps to default(TParameter): null for reference types, 0 for
            // int, false for bool.
            if (parameter == null)
                return CanExecute(default(TParameter));

            // A parameter of the wrong type, such as a string for SafeCommand<int>, fails the
            // cast. The failure is wrapped with both type names and handled, and the method falls
            // back to CanExecute(default).
            try
            {
                return CanExecute((TParameter)parameter);
            }
            catch (InvalidCastException ex)
            {
                var handledException = new HandledException(ex, $"Can't cast {parameter.GetType().Name} parameter type to {typeof(TParameter).Name} type!");
                handledException.Handle();
            }
            catch (HandledException ex)
            {
                ex.Handle();
            }

            return CanExecute(default(TParameter));
        }

        public void Execute(object parameter)
        {
            if (parameter == null)
            {
                // Same null mapping as CanExecute, so the delegate receives default(TParameter).
                Execute(default(TParameter));
                return;
            }

            try
            {
                // On a failed cast the delegate is not run at all; only the wrapped cast error is
                // handled. Exceptions from the delegate itself are already handled inside
                // Execute(TParameter).
                Execute((TParameter)parameter);
            }
            catch (InvalidCastException ex)
            {
                var handledException = new HandledException(ex, $"Can't cast {parameter.GetType().Name} parameter type to {typeof(TParameter).Name} type!");
                handledException.Handle();
            }
            catch (HandledException ex)
            {
                ex.Handle();
            }
        }

        protected virtual bool SetProperty<TValue>(ref TValue storage, TValue value, [CallerMemberName] string propertyName = "")
            => NotifyPropertyChangedExtensions.SetProperty(this, ref storage, value, propertyName, PropertyChanged);
    }

    /// <summary>
    /// Parameterless command; a parameter supplied by a binding is never forwarded to the delegate.
    /// </summary>
    public class SafeCommand : MvxCommandBase, ISafeCommand, ICommand, INotifyPropertyChanged, IRaiseCanExecuteChanged
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;
        private bool isExecuting;

        public SafeCommand(Action execute, Func<bool> canExecute = null)
        {
            execute.ThrowIfNull(nameof(execute));

            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsExecuting
        {
            get => isExecuting;
            private set => SetProperty(ref isExecuting, value);
        }

        bool IRaiseCanExecuteChanged.ShouldAlwaysRaiseCECOnUserInterfaceThread
        {
            get => base.ShouldAlwaysRaiseCECOnUserInterfaceThread;
            set => base.ShouldAlwaysRaiseCECOnUserInterfaceThread = value;
        }

        public bool CanExecute()
            => canExecute == null || canExecute();

        public void Execute()
        {
            try
            {
                IsExecuting = true;

                if (canExecute == null || canExecute())
                {
                    execute?.Invoke();
                }
            }
            catch (HandledException ex)
            {
                ex.Handle();
            }
            catch (Exception ex)
            {
                ex.Handle();
            }
            finally
            {
                IsExecuting = false;
            }
        }

        public bool CanExecute(object parameter)
        {
            try
            {
                // A non-null parameter is still accepted. The ObsoleteException is thrown and
                // caught on the spot only so that it reaches Handle, and the parameterless check
                // then runs as usual.
                if (parameter != null)
                {
                    var exception = new ObsoleteException("Parameter should be null. Use generic SafeCommand instead to pass the parameter of type - " + parameter.GetType().Name);
                    throw exception;
                }
            }
            catch (ObsoleteException ex)
            {
                ex.Handle();
            }

            return CanExecute();
        }

        public void Execute(object parameter)
        {
            try
            {
                if (parameter != null)
                {
                    var exception = new ObsoleteException("Parameter should be null. Use generic SafeCommand instead to pass the parameter of type - " + parameter.GetType().Name);
                    throw exception;
                }
            }
            catch (ObsoleteException ex)
            {
                ex.Handle();
            }

            // Runs whether or not a parameter was reported above.
            Execute();
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = "")
            => NotifyPropertyChangedExtensions.SetProperty(this, ref storage, value, propertyName, PropertyChanged);
    }
}
