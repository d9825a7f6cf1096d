// Stand-in for MvvmCross's Android platform (MvvmCross.Platforms.Android.Binding, .Binding.Target): the Android target
// binding bases and the standard Android targets the fluent bindings use (Text two-way on editable text, TextFormatted,
// Visible/Hidden, Click with the command's CanExecute driving Enabled, Checked two-way, DrawableId/DrawableName/Bitmap,
// the spinner's SelectedItem two-way), with the BindXxx() name helpers and the registration used by the setup.
using System.Windows.Input;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding
{
    /// <summary>Names of the standard Android binding targets, for <c>.For(v => v.BindXxx())</c>.</summary>
    public static class MvxAndroidPropertyBindingExtensions
    {
        public static string BindVisible(this View view) => MvxAndroidPropertyBinding.View_Visible;

        public static string BindHidden(this View view) => MvxAndroidPropertyBinding.View_Hidden;

        public static string BindClick(this View view) => MvxAndroidPropertyBinding.View_Click;

        public static string BindText(this TextView textView) => MvxAndroidPropertyBinding.TextView_Text;

        public static string BindTextFormatted(this TextView textView) => MvxAndroidPropertyBinding.TextView_TextFormatted;

        public static string BindDrawableId(this ImageView imageView) => MvxAndroidPropertyBinding.ImageView_DrawableId;

        public static string BindDrawableName(this ImageView imageView) => MvxAndroidPropertyBinding.ImageView_DrawableName;

        public static string BindBitmap(this ImageView imageView) => MvxAndroidPropertyBinding.ImageView_Bitmap;
    }

    public static class MvxAndroidPropertyBinding
    {
        public const string View_Visible = "Visible";
        public const string View_Hidden = "Hidden";
        public const string View_Click = "Click";
        public const string TextView_Text = "Text";
        public const string TextView_TextFormatted = "TextFormatted";
        public const string ImageView_DrawableId = "DrawableId";
        public const string ImageView_DrawableName = "DrawableName";
        public const string ImageView_Bitmap = "Bitmap";
        public const string CompoundButton_Checked = "Checked";
        public const string MvxSpinner_SelectedItem = "SelectedItem";

        /// <summary>Registers the standard Android targets.</summary>
        public static void RegisterTargets(IMvxTargetBindingFactoryRegistry registry)
        {
            // Only these ten targets are registered here; MvvmCross registers more standard
            // Android targets, for example LongClick on views.
            registry.RegisterFactory(new MvxCustomBindingFactory<View>(View_Visible, view => new MvxViewVisibleBinding(view, false)));
            registry.RegisterFactory(new MvxCustomBindingFactory<View>(View_Hidden, view => new MvxViewVisibleBinding(view, true)));
            registry.RegisterFactory(new MvxCustomBindingFactory<View>(View_Click, view => new MvxViewClickBinding(view)));
            registry.RegisterFactory(new MvxCustomBindingFactory<TextView>(TextView_Text, view => new MvxTextViewTextTargetBinding(view)));
            registry.RegisterFactory(new MvxCustomBindingFactory<TextView>(TextView_TextFormatted, view => new MvxTextViewTextFormattedTargetBinding(view)));
            registry.RegisterFactory(new MvxCustomBindingFactory<CompoundButton>(CompoundButton_Checked, view => new MvxCompoundButtonCheckedTargetBinding(view)));
            registry.RegisterFactory(new MvxCustomBindingFactory<ImageView>(ImageView_DrawableId, view => new MvxImageViewDrawableTargetBinding(view)));
            registry.RegisterFactory(new MvxCustomBindingFactory<ImageView>(ImageView_DrawableName, view => new MvxImageViewDrawableNameTargetBinding(view)));
            registry.RegisterFactory(new MvxCustomBindingFactory<ImageView>(ImageView_Bitmap, view => new MvxImageViewBitmapTargetBinding(view)));
            registry.RegisterFactory(new MvxCustomBindingFactory<MvxSpinner>(MvxSpinner_SelectedItem, view => new MvxSpinnerSelectedItemBinding(view)));
        }

        /// <summary>The target used when a binding names none.</summary>
        public static void RegisterDefaultNames(IMvxBindingNameRegistry registry)
        {
            // Only these three view types get a default target here; MvvmCross names default
            // targets for more Android and bindable view types.
            registry.AddOrOverwrite(typeof(TextView), TextView_Text);
            registry.AddOrOverwrite(typeof(Button), View_Click);
            registry.AddOrOverwrite(typeof(CompoundButton), CompoundButton_Checked);
        }

        /// <summary>Truthiness of a bound value (Visible/Hidden): false for null, false, 0 and "".</summary>
        internal static bool IsTrue(object? value) => value switch
        {
            null => false,
            bool b => b,
            string s => s.Length > 0,
            int i => i != 0,
            long l => l != 0,
            double d => d != 0,
            float f => f != 0,
            decimal m => m != 0,
            _ => true
        };
    }
}

namespace MvvmCross.Platforms.Android.Binding.Target
{
    /// <summary>Base of the Android target bindings; values reach <c>SetValueImpl</c> on the UI thread.</summary>
    public abstract class MvxAndroidTargetBinding : MvxConvertingTargetBinding
    {
        protected MvxAndroidTargetBinding(object target)
            : base(target)
        {
        }
    }

    public abstract class MvxAndroidTargetBinding<TTarget, TValue> : MvxConvertingTargetBinding<TTarget, TValue>
        where TTarget : class
    {
        protected MvxAndroidTargetBinding(TTarget target)
            : base(target)
        {
        }
    }

    /// <summary>Base of the two-way targets: the target's change event is subscribed once, when the binding asks for its
    /// events, and left when the binding is disposed.</summary>
    public abstract class MvxAndroidEventTargetBinding<TView> : MvxAndroidTargetBinding
        where TView : class
    {
        private bool subscribed;

        protected MvxAndroidEventTargetBinding(TView target)
            : base(target)
        {
        }

        protected abstract void Subscribe(TView view);

        protected abstract void Unsubscribe(TView view);

        public override void SubscribeToEvents()
        {
            if (Target is TView view && !subscribed)
            {
                Subscribe(view);
                subscribed = true;
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && subscribed && Target is TView view)
            {
                Unsubscribe(view);
                subscribed = false;
            }
            base.Dispose(isDisposing);
        }
    }

    public class MvxViewVisibleBinding : MvxAndroidTargetBinding
    {
        private readonly bool inverted;

        public MvxViewVisibleBinding(View target, bool inverted)
            : base(target)
        {
            this.inverted = inverted;
        }

        public override Type TargetValueType => typeof(object);

        protected override void SetValueImpl(object target, object value)
        {
            var visible = MvvmCross.Platforms.Android.Binding.MvxAndroidPropertyBinding.IsTrue(value) != inverted;
            ((View)target).Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }
    }

    /// <summary>Click runs the bound command (with no parameter) when it can execute; the view is enabled while it can.</summary>
    public class MvxViewClickBinding : MvxAndroidTargetBinding
    {
        private ICommand? command;

        public MvxViewClickBinding(View view)
            : base(view)
        {
            view.Click += OnClick;
        }

        public override Type TargetValueType => typeof(ICommand);

        protected override void SetValueImpl(object target, object value)
        {
            if (command != null)
                command.CanExecuteChanged -= OnCanExecuteChanged;
            command = value as ICommand;
            if (command != null)
                command.CanExecuteChanged += OnCanExecuteChanged;
            RefreshEnabled();
        }

        private void OnCanExecuteChanged(object? sender, EventArgs e) => RefreshEnabled();

        private void RefreshEnabled()
        {
            // A null command leaves the view enabled in this stub, unlike MvvmCross, whose click
            // binding disables the view when no command is bound.
            if (Target is View view)
                view.Enabled = command == null || command.CanExecute(null);
        }

        private void OnClick(object? sender, EventArgs e)
        {
            if (command != null && command.CanExecute(null))
                command.Execute(null);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (Target is View view)
                    view.Click -= OnClick;
                if (command != null)
                    command.CanExecuteChanged -= OnCanExecuteChanged;
                command = null;
            }
            base.Dispose(isDisposing);
        }
    }

    /// <summary>TextView.Text; two-way on editable text (the text typed flows back).</summary>
    public class MvxTextViewTextTargetBinding : MvxAndroidEventTargetBinding<TextView>
    {
        private bool updating;

        public MvxTextViewTextTargetBinding(TextView target)
            : base(target)
        {
        }

        public override Type TargetValueType => typeof(string);

        public override MvxBindingMode DefaultMode => Target is EditText ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            var textView = (TextView)target;
            var text = value?.ToString() ?? string.Empty;
            if (textView.Text == text)
                return;
            updating = true;
            try
            {
                textView.Text = text;
                if (textView is EditText editText)
                    editText.SetSelection(text.Length);
            }
            finally
            {
                updating = false;
            }
        }

        protected override void Subscribe(TextView view) => view.AfterTextChanged += OnAfterTextChanged;

        protected override void Unsubscribe(TextView view) => view.AfterTextChanged -= OnAfterTextChanged;

        private void OnAfterTextChanged(object? sender, AfterTextChangedEventArgs e)
        {
            if (!updating && Target is TextView textView)
                FireValueChanged(textView.Text);
        }
    }

    public class MvxTextViewTextFormattedTargetBinding : MvxAndroidTargetBinding
    {
        public MvxTextViewTextFormattedTargetBinding(TextView target)
            : base(target)
        {
        }

        public override Type TargetValueType => typeof(object);

        protected override void SetValueImpl(object target, object value)
        {
            var textView = (TextView)target;
            textView.TextFormatted = value switch
            {
                null => null,
                Java.Lang.ICharSequence sequence => sequence,
                _ => new Java.Lang.String(value.ToString())
            };
        }
    }

    public class MvxCompoundButtonCheckedTargetBinding : MvxAndroidEventTargetBinding<CompoundButton>
    {
        public MvxCompoundButtonCheckedTargetBinding(CompoundButton target)
            : base(target)
        {
        }

        public override Type TargetValueType => typeof(bool);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value)
        {
            var check = value is bool b && b;
            var button = (CompoundButton)target;
            if (button.Checked != check)
                button.Checked = check;
        }

        protected override void Subscribe(CompoundButton view) => view.CheckedChange += OnCheckedChange;

        protected override void Unsubscribe(CompoundButton view) => view.CheckedChange -= OnCheckedChange;

        private void OnCheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e) => FireValueChanged(e.IsChecked);
    }

    public class MvxImageViewDrawableTargetBinding : MvxAndroidTargetBinding
    {
        public MvxImageViewDrawableTargetBinding(ImageView target)
            : base(target)
        {
        }

        public override Type TargetValueType => typeof(int);

        protected override void SetValueImpl(object target, object value)
        {
            var imageView = (ImageView)target;
            var id = value switch
            {
                int i => i,
                Enum e => Convert.ToInt32(e, System.Globalization.CultureInfo.InvariantCulture),
                null => 0,
                _ => Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture)
            };
            ShowDrawable(imageView, id);
        }

        /// <summary>Shows the drawable resource <paramref name="id"/>; none for 0.</summary>
        internal static void ShowDrawable(ImageView imageView, int id)
        {
            if (id == 0)
                imageView.SetImageDrawable(null);
            else
                imageView.SetImageResource(id);
        }
    }

    /// <summary>Shows the drawable resource of the bound name.</summary>
    public class MvxImageViewDrawableNameTargetBinding : MvxAndroidTargetBinding
    {
        public MvxImageViewDrawableNameTargetBinding(ImageView target)
            : base(target)
        {
        }

        public override Type TargetValueType => typeof(string);

        protected override void SetValueImpl(object target, object value)
        {
            var imageView = (ImageView)target;
            var name = value?.ToString();
            var context = imageView.Context;
            var id = string.IsNullOrEmpty(name) || context == null ? 0 : context.Resources.GetIdentifier(name, "drawable", context.PackageName);
            MvxImageViewDrawableTargetBinding.ShowDrawable(imageView, id);
        }
    }

    public class MvxImageViewBitmapTargetBinding : MvxAndroidTargetBinding
    {
        public MvxImageViewBitmapTargetBinding(ImageView target)
            : base(target)
        {
        }

        public override Type TargetValueType => typeof(Bitmap);

        protected override void SetValueImpl(object target, object value) => ((ImageView)target).SetImageBitmap(value as Bitmap);
    }

    /// <summary>The spinner's selected item, two-way.</summary>
    public class MvxSpinnerSelectedItemBinding : MvxAndroidEventTargetBinding<MvxSpinner>
    {
        public MvxSpinnerSelectedItemBinding(MvxSpinner target)
            : base(target)
        {
        }

        public override Type TargetValueType => typeof(object);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value) => ((MvxSpinner)target).SelectedItem = value;

        protected override void Subscribe(MvxSpinner view) => view.SelectedItemChanged += OnSelectedItemChanged;

        protected override void Unsubscribe(MvxSpinner view) => view.SelectedItemChanged -= OnSelectedItemChanged;

        private void OnSelectedItemChanged(object? sender, EventArgs e)
        {
            if (Target is MvxSpinner spinner)
                FireValueChanged(spinner.SelectedItem);
        }
    }
}
