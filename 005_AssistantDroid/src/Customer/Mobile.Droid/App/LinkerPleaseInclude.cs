/*
 * Keeps Android widget, MvvmCross and System members alive when the app is trimmed. Preserve with
 * AllMembers set keeps every method here, and each method in turn touches the events, properties
 * and constructors that data binding reaches only by reflection. Each Include overload takes one
 * or two types. It subscribes to an event, reads and writes a property, or constructs an object,
 * so that member is referenced from code the linker keeps. The methods share no state and need no
 * call order.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views.Base;
using MvvmCross.ViewModels;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using Google.Android.Material.Button;

namespace Assistant.Droid
{
    /// <summary>
    /// Preserve with AllMembers = true keeps every method below, and with them every framework
    /// member they reference. Without it the linker could drop the class and, with it, those
    /// members.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class LinkerPleaseInclude
    {
        public void Include(PopupMenu popupMenu)
        {
            // Subscribing references the MenuItemClick add accessor, and the body references the
            // Gravity setter, so both are kept.
            popupMenu.MenuItemClick += (s, e) =>
            {
                popupMenu.Gravity = GravityFlags.Center;
            };
        }

        public void Include(Button button)
        {
            // Reading and writing Text through the interpolated string references both accessors
            // of Text, alongside the Click event.
            button.Click += delegate { button.Text = $"{button.Text}"; };
        }

        public void Include(CheckBox checkBox)
        {
            // References the CheckedChange event and both accessors of Checked. The Switch and
            // CompoundButton overloads below follow the same pattern.
            checkBox.CheckedChange += delegate (Object sender, CompoundButton.CheckedChangeEventArgs args) { checkBox.Checked = !checkBox.Checked; };
        }

        public void Include(Switch @switch)
        {
            @switch.CheckedChange += delegate (Object sender, CompoundButton.CheckedChangeEventArgs args) { @switch.Checked = !@switch.Checked; };
        }

        public void Include(View view)
        {
            view.Click += delegate { view.ContentDescription = $"{view.ContentDescription}"; };
        }

        public void Include(TextView text)
        {
            // Keeps AfterTextChanged and both Text accessors. The Hint line sits outside any
            // handler and keeps Hint's getter and setter.
            text.AfterTextChanged += delegate (object sender, AfterTextChangedEventArgs args) { text.Text = $"{text.Text}"; };
            text.Hint = $"{text.Hint}";
        }

        public void Include(CheckedTextView text)
        {
            text.AfterTextChanged += delegate (object sender, AfterTextChangedEventArgs args) { text.Text = $"{text.Text}"; };
            text.Hint = $"{text.Hint}";
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += delegate (object sender, CompoundButton.CheckedChangeEventArgs args) { cb.Checked = !cb.Checked; };
        }

        public void Include(SeekBar sb)
        {
            // Progress is read and then written, which keeps both accessors next to the
            // ProgressChanged event.
            sb.ProgressChanged += delegate (object sender, SeekBar.ProgressChangedEventArgs args) { sb.Progress = sb.Progress + 1; };
        }

        public void Include(RadioGroup radioGroup)
        {
            // Keeps RadioGroup.CheckedChange, the CheckedId property of its event arguments, and
            // the Check method.
            radioGroup.CheckedChange += delegate (object sender, RadioGroup.CheckedChangeEventArgs args) { radioGroup.Check(args.CheckedId); };
        }

        public void Include(RadioButton radioButton)
        {
            radioButton.CheckedChange += delegate (object sender, CompoundButton.CheckedChangeEventArgs args) { radioButton.Checked = args.IsChecked; };
        }

        public void Include(RatingBar ratingBar)
        {
            // The 0 + Rating expression forces a read of Rating before the write, so both
            // accessors are referenced.
            ratingBar.RatingBarChange += delegate (object sender, RatingBar.RatingBarChangeEventArgs args) { ratingBar.Rating = 0 + ratingBar.Rating; };
        }

        public void Include(Activity act)
        {
            act.Title = $"{act.Title}";
        }

        public void Include(INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += delegate (object? s, NotifyCollectionChangedEventArgs e)
            {
                // Discarding an interpolated string still evaluates every part, so all five
                // NotifyCollectionChangedEventArgs getters are referenced.
                _ = $"{e.Action}{e.NewItems}{e.NewStartingIndex}{e.OldItems}{e.OldStartingIndex}";
            };
        }

        public void Include(ICommand command)
        {
            // Keeps CanExecuteChanged, CanExecute and Execute, the three ICommand members that a
            // command binding calls.
            command.CanExecuteChanged += (s, e) => { if (command.CanExecute(null)) command.Execute(null); };
        }

        public void Include(INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += delegate (object? sender, PropertyChangedEventArgs e)
            {
                // Reading PropertyName keeps its getter; the local is not used afterwards.
                var name = e.PropertyName;
            };
        }

        public void Include(ConsoleColor color)
        {
            // Write, WriteLine and both ForegroundColor accessors are referenced. The color
            // parameter is overwritten before it is read, so the argument passed in has no effect.
            Console.Write("");
            Console.WriteLine("");

            color = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Red;
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.ForegroundColor = ConsoleColor.Magenta;
            Console.ForegroundColor = ConsoleColor.White;
            Console.ForegroundColor = ConsoleColor.Gray;
            Console.ForegroundColor = ConsoleColor.DarkGray;
        }

        public void Include(RecyclerView.ViewHolder vh, MvxRecyclerView list)
        {
            // Empty handlers are enough, because subscribing alone references the add accessors of
            // the item view's Click and LongClick. Assigning null to ItemsSource references that
            // setter.
            vh.ItemView.Click += delegate (object sender, System.EventArgs args) { };
            vh.ItemView.LongClick += delegate (object sender, View.LongClickEventArgs args) { };
            list.ItemsSource = null;
            list.Click += delegate (object sender, System.EventArgs args) { };
        }

        public void Include(EditText editText)
        {
            editText.FocusChange += delegate (object sender, View.FocusChangeEventArgs args) { };
            editText.TextChanged += delegate (object sender, Android.Text.TextChangedEventArgs args) { };
            editText.EditorAction += delegate (object sender, TextView.EditorActionEventArgs args) { };
            // Passing null references SetOnEditorActionListener without supplying a listener.
            editText.SetOnEditorActionListener(null);
        }

        public void Include(MaterialButtonToggleGroup materialButtonToggleGroup)
        {
            materialButtonToggleGroup.ButtonChecked += delegate (object sender, MaterialButtonToggleGroup.ButtonCheckedEventArgs args) { };
        }

        public void Include(MvvmCross.Plugin.Messenger.IMvxMessenger messenger)
        {
            // The new objects are discarded. This overload and the ones that follow exist to
            // reference constructors.
            new MvvmCross.Plugin.Messenger.MvxMessengerHub();
        }

        public void Include(MvvmCross.Plugin.Messenger.MvxMessengerHub messengerHub)
        {
            new MvvmCross.Plugin.Messenger.MvxMessengerHub();
        }

        public void Include(MvvmCross.Core.MvxSettings settings)
        {
            new MvvmCross.Core.MvxSettings();
        }

        public void Include(MvvmCross.Core.MvxStringToTypeParser parser)
        {
            new MvvmCross.Core.MvxStringToTypeParser();
        }

        public void Include(MvvmCross.ViewModels.MvxViewModelLoader loader)
        {
            // A null argument still selects, and so keeps, the constructor overload with that
            // parameter list.
            new MvvmCross.ViewModels.MvxViewModelLoader(null);
        }

        public void Include(MvvmCross.ViewModels.MvxViewModelViewLookupBuilder builder)
        {
            new MvvmCross.ViewModels.MvxViewModelViewLookupBuilder();
        }

        public void Include(MvvmCross.Commands.MvxCommandCollectionBuilder builder)
        {
            new MvvmCross.Commands.MvxCommandCollectionBuilder();
        }

        public void Include(MvvmCross.ViewModels.MvxStringDictionaryNavigationSerializer serializer)
        {
            new MvvmCross.ViewModels.MvxStringDictionaryNavigationSerializer();
        }

        public void Include(MvvmCross.ViewModels.MvxChildViewModelCache cache)
        {
            new MvvmCross.ViewModels.MvxChildViewModelCache();
        }

        public void Include(MvvmCross.IoC.MvxPropertyInjector injector)
        {
            new MvvmCross.IoC.MvxPropertyInjector();
        }

        public void Include(MvvmCross.Binding.BindingContext.MvxTaskBasedBindingContext context)
        {
            context.Dispose();
            // Dispose is referenced on both the passed context and a newly built one, which also
            // keeps the parameterless constructor.
            new MvvmCross.Binding.BindingContext.MvxTaskBasedBindingContext().Dispose();
        }

        public void Include(MvvmCross.ViewModels.MvxViewModelViewTypeFinder viewModelViewTypeFinder)
        {
            new MvvmCross.ViewModels.MvxViewModelViewTypeFinder(null, null);
        }

        public void Include(MvvmCross.Navigation.MvxNavigationService service, MvvmCross.ViewModels.IMvxViewModelLoader loader)
        {
            // Keeps the three-parameter MvxNavigationService constructor and the MvxAppStart
            // constructor closed over MvxNullViewModel.
            new MvvmCross.Navigation.MvxNavigationService(loader, null, null);
            new MvvmCross.ViewModels.MvxAppStart<MvvmCross.ViewModels.MvxNullViewModel>(null, null);
        }

        public void Include(MvvmCross.Navigation.MvxNavigationService service, MvvmCross.ViewModels.IMvxViewModelLoader loader, MvvmCross.Views.IMvxViewDispatcher viewDispatcher)
        {
            // Assigning to the service parameter changes nothing outside this method. The line
            // references the constructor and the Mvx.IoCProvider getter.
            service = new MvvmCross.Navigation.MvxNavigationService(null, viewDispatcher, MvvmCross.Mvx.IoCProvider);
        }
    }
}
