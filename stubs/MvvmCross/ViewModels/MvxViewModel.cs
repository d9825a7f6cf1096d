// Stand-in for MvvmCross (MvvmCross.ViewModels): view models and their lifecycle, bundles, interactions,
// navigation requests and presentation hints.
using System.Globalization;
using System.Reflection;
using MvvmCross.Base;
using MvvmCross.Core;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModel
    {
        void ViewCreated();
        void ViewAppearing();
        void ViewAppeared();
        void ViewDisappearing();
        void ViewDisappeared();
        void ViewDestroy(bool viewFinishing = true);

        void ReloadState(IMvxBundle state);
        void SaveState(IMvxBundle state);

        void Prepare();
        Task Initialize();
        /// <summary>
        /// This is a plain Task in this stub, while in MvvmCross the InitializeTask property is an
        /// MvxNotifyTask.
        /// </summary>
        Task? InitializeTask { get; set; }
    }

    public interface IMvxViewModel<in TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        protected MvxViewModel()
        {
        }

        public Task? InitializeTask { get; set; }

        public virtual void ViewCreated()
        {
        }

        public virtual void ViewAppearing()
        {
        }

        public virtual void ViewAppeared()
        {
        }

        public virtual void ViewDisappearing()
        {
        }

        public virtual void ViewDisappeared()
        {
        }

        public virtual void ViewDestroy(bool viewFinishing = true)
        {
        }

        public void ReloadState(IMvxBundle state) => ReloadFromBundle(state);

        public void SaveState(IMvxBundle state) => SaveStateToBundle(state);

        public virtual void Prepare()
        {
        }

        public virtual Task Initialize() => Task.CompletedTask;

        protected virtual void ReloadFromBundle(IMvxBundle state)
        {
        }

        protected virtual void SaveStateToBundle(IMvxBundle bundle)
        {
        }
    }

    /// <summary>Used where no view model is needed (e.g. an app start that shows nothing).</summary>
    public sealed class MvxNullViewModel : MvxViewModel
    {
    }

    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }

        void Write(object toStore);

        T Read<T>() where T : new();

        object Read(Type type);
    }

    /// <summary>String key/value store for navigation parameters, presentation values and saved state.</summary>
    public class MvxBundle : IMvxBundle
    {
        public MvxBundle()
            : this(new Dictionary<string, string>())
        {
        }

        public MvxBundle(IDictionary<string, string>? data)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }

        /// <summary>Stores the readable public properties of <paramref name="toStore"/> as strings.</summary>
        public void Write(object toStore)
        {
            if (toStore == null)
                return;
            if (toStore is IDictionary<string, string> dictionary)
            {
                foreach (var pair in dictionary)
                    Data[pair.Key] = pair.Value;
                return;
            }

            foreach (var property in toStore.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || !MvxStringToTypeParser.Default.TypeSupported(property.PropertyType))
                    continue;
                var value = property.GetValue(toStore);
                if (value == null)
                    continue;
                Data[property.Name] = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            }
        }

        public T Read<T>() where T : new() => (T)Read(typeof(T));

        /// <summary>Creates <paramref name="type"/> and sets its writable public properties from the stored strings.</summary>
        public object Read(Type type)
        {
            var result = Activator.CreateInstance(type)!;
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length > 0 || !Data.TryGetValue(property.Name, out var text))
                    continue;
                if (!MvxStringToTypeParser.Default.TypeSupported(property.PropertyType))
                    continue;
                property.SetValue(result, MvxStringToTypeParser.Default.ReadValue(text, property.PropertyType, property.Name));
            }
            return result;
        }
    }

    public interface IMvxInteraction
    {
        event EventHandler Requested;
    }

    public interface IMvxInteraction<T>
    {
        event EventHandler<MvxValueEventArgs<T>> Requested;
    }

    /// <summary>Lets a view model ask its view to do something (the view subscribes to <see cref="Requested"/>).</summary>
    public class MvxInteraction : IMvxInteraction
    {
        public event EventHandler? Requested;

        public void Raise() => Requested?.Invoke(this, EventArgs.Empty);
    }

    public class MvxInteraction<T> : IMvxInteraction<T>
    {
        public event EventHandler<MvxValueEventArgs<T>>? Requested;

        public void Raise(T request) => Requested?.Invoke(this, new MvxValueEventArgs<T>(request));

        /// <summary>Subscribes weakly to <see cref="Requested"/> (callable without importing MvvmCross.WeakSubscription).</summary>
        public MvvmCross.WeakSubscription.MvxValueEventSubscription<T> WeakSubscribe(EventHandler<MvxValueEventArgs<T>> eventHandler)
            => new(this, eventHandler);
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest()
        {
        }

        public MvxViewModelRequest(Type viewModelType, IMvxBundle? parameterBundle = null, IMvxBundle? presentationBundle = null)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle?.Data ?? new Dictionary<string, string>();
            PresentationValues = presentationBundle?.Data ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// A request made with the parameterless constructor names MvxNullViewModel and holds empty
        /// parameter and presentation dictionaries here, unlike MvvmCross, where those properties
        /// stay null until set.
        /// </summary>
        public Type ViewModelType { get; set; } = typeof(MvxNullViewModel);

        public IDictionary<string, string> ParameterValues { get; set; } = new Dictionary<string, string>();

        public IDictionary<string, string> PresentationValues { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>A request that carries an already created view model.</summary>
    public class MvxViewModelInstanceRequest : MvxViewModelRequest
    {
        public MvxViewModelInstanceRequest(Type viewModelType)
            : base(viewModelType)
        {
        }

        public MvxViewModelInstanceRequest(IMvxViewModel viewModelInstance)
            : base(viewModelInstance.GetType())
        {
            ViewModelInstance = viewModelInstance;
        }

        public IMvxViewModel? ViewModelInstance { get; set; }
    }

    /// <summary>Asks the view presenter to change what is shown (pop, pop to root, ...).</summary>
    public class MvxPresentationHint
    {
        public MvxPresentationHint()
            : this(new MvxBundle())
        {
        }

        public MvxPresentationHint(IMvxBundle body)
        {
            Body = body;
        }

        public MvxPresentationHint(IDictionary<string, string> hints)
            : this(new MvxBundle(hints))
        {
        }

        public IMvxBundle Body { get; }
    }
}
