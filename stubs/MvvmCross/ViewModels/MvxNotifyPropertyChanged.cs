// Stand-in for MvvmCross (MvvmCross.ViewModels): INotifyPropertyChanged base class, raising on the UI thread when asked to.
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MvvmCross.Base;

namespace MvvmCross.ViewModels
{
    public interface IMvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        bool ShouldAlwaysRaiseInpcOnUserInterfaceThread();

        void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value);

        Task RaisePropertyChanged<T>(Expression<Func<T>> property);

        Task RaisePropertyChanged([CallerMemberName] string whichProperty = "");

        Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs);
    }

    public abstract class MvxNotifyPropertyChanged : IMvxNotifyPropertyChanged
    {
        private bool shouldAlwaysRaiseInpcOnUserInterfaceThread = true;

        public event PropertyChangedEventHandler? PropertyChanged;

        public bool ShouldAlwaysRaiseInpcOnUserInterfaceThread() => shouldAlwaysRaiseInpcOnUserInterfaceThread;

        public void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value) => shouldAlwaysRaiseInpcOnUserInterfaceThread = value;

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
            => RaisePropertyChanged(MvxPropertyNameFromExpression.GetPropertyName(property));

        public virtual Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
            => RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));

        public virtual Task RaiseAllPropertiesChanged()
            => RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));

        /// <summary>
        /// Unlike MvvmCross, whose RaisePropertyChanged first asks InterceptRaisePropertyChanged
        /// whether to raise at all, this stub has no interception step, so every call reaches the
        /// handlers if any are attached.
        /// </summary>
        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            if (PropertyChanged == null)
                return Task.CompletedTask;

            var dispatcher = MvxMainThread.Dispatcher;
            if (shouldAlwaysRaiseInpcOnUserInterfaceThread && !dispatcher.IsOnMainThread)
                return dispatcher.ExecuteOnMainThreadAsync(() => PropertyChanged?.Invoke(this, changedArgs));

            PropertyChanged?.Invoke(this, changedArgs);
            return Task.CompletedTask;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Action afterAction, [CallerMemberName] string propertyName = "")
        {
            if (!SetProperty(ref storage, value, propertyName))
                return false;

            afterAction?.Invoke();
            return true;
        }
    }

    internal static class MvxPropertyNameFromExpression
    {
        public static string GetPropertyName(LambdaExpression expression)
        {
            var body = expression.Body;
            while (body is UnaryExpression unary)
                body = unary.Operand;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException("Expression must name a property: " + expression, nameof(expression));
        }
    }
}
