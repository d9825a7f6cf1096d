/*
 * Runs the change-password screen: the user types the current password, a new password and its
 * confirmation, and every visual state comes from ChangePasswordViewModel flags. InitView looks up
 * all views by id, and CreateBindings then binds those fields, so InitView must have run before
 * CreateBindings. Texts come from localization keys. Card stroke colors, error labels and
 * requirement icons follow the view model's validation flags. The new-password field unlocks only
 * after the old password passes its length check, and the confirmation field unlocks only when the
 * new password also matches the pattern.
 */
using System.Drawing;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.ViewModel;
using Google.Android.Material.Button;
using Google.Android.Material.Card;
using Google.Android.Material.TextField;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Assistant.Extensions;
using RENRILIO.UI.Platforms.Droid.Extensions;
using LanguageStrings = Assistant.Resources.Strings;

namespace Assistant.Droid.Views.Activities
{
	[MvxActivityPresentation]
	[Activity(Theme = "@style/AppTheme.TextInputLayout", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
	public class ChangePasswordActivity : AssistantBaseActivity<ChangePasswordViewModel>
	{
        private TextView _titleTextView;
        private ImageButton _backButton;
        private TextView _subtitleTextView;
        private TextView _oldPasswordTitleTextView;
        private MaterialCardView _oldPasswordCardView;
        private TextInputEditText _oldPasswordEditText;
        private TextView _invalidOldPasswordTitleTextView;
        private TextView _passwordRequirementsTextView;
        private TextView _passwordRequirement0TextView;
        private TextView _passwordRequirement1TextView;
        private TextView _passwordRequirement2TextView;
        private TextView _passwordRequirement3TextView;
        private TextView _newPasswordTitleTextView;
        private MaterialCardView _newPasswordCardView;
        private TextInputEditText _newPasswordEditText;
        private TextView _confirmPasswordTitleTextView;
        private MaterialCardView _confirmPasswordCardView;
        private TextInputEditText _confirmPasswordEditText;
        private TextView _passwordsNotEqualTextView;
        private MaterialButton _saveButton;

        /// <summary>
        /// Both colors are resolved once per instance and packed into ARGB ints, the form the card
        /// StrokeColor bindings receive through GetStrokeColor.
        /// </summary>
        private int _normalColor = Resource.Color.blue.GetColor().ToArgb();
        private int _invalidColor = Resource.Color.red.GetColor().ToArgb();

        /// <summary>
        /// The layout resource id is handed to the base activity, which owns inflating the page.
        /// </summary>
        public ChangePasswordActivity() : base(Resource.Layout.page_change_password)
        {
        }

        protected override void InitView()
        {
            // The base view setup runs before any lookups below.
            base.InitView();

            _titleTextView = FindViewById<TextView>(Resource.Id.toolbarTextView);
            _backButton = FindViewById<ImageButton>(Resource.Id.backImageButton);
            _subtitleTextView = FindViewById<TextView>(Resource.Id.subtitleTextView);
            _oldPasswordTitleTextView = FindViewById<TextView>(Resource.Id.oldPasswordTitleTextView);
            _oldPasswordCardView = FindViewById<MaterialCardView>(Resource.Id.oldPasswordCardView);
            _oldPasswordEditText = FindViewById<TextInputEditText>(Resource.Id.oldPasswordEditText);
            _invalidOldPasswordTitleTextView = FindViewById<TextView>(Resource.Id.invalidOldPasswordTitleTextView);
            _passwordRequirementsTextView = FindViewById<TextView>(Resource.Id.passwordRequirementsTextView);
            _passwordRequirement0TextView = FindViewById<TextView>(Resource.Id.passwordRequirement0TextView);
            _passwordRequirement1TextView = FindViewById<TextView>(Resource.Id.passwordRequirement1TextView);
            _passwordRequirement2TextView = FindViewById<TextView>(Resource.Id.passwordRequirement2TextView);
            _passwordRequirement3TextView = FindViewById<TextView>(Resource.Id.passwordRequirement3TextView);
            _newPasswordTitleTextView = FindViewById<TextView>(Resource.Id.newPasswordTitleTextView);
            _newPasswordCardView = FindViewById<MaterialCardView>(Resource.Id.newPasswordCardView);
            _newPasswordEditText = FindViewById<TextInputEditText>(Resource.Id.newPasswordEditText);
            _confirmPasswordTitleTextView = FindViewById<TextView>(Resource.Id.confirmPasswordTitleTextView);
            _confirmPasswordCardView = FindViewById<MaterialCardView>(Resource.Id.confirmPasswordCardView);
            _confirmPasswordEditText = FindViewById<TextInputEditText>(Resource.Id.confirmPasswordEditText);
            _saveButton = FindViewById<MaterialButton>(Resource.Id.saveButton);
            _passwordsNotEqualTextView = FindViewById<TextView>(Resource.Id.passwordsNotEqualTextView);
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<ChangePasswordViewModel>, ChangePasswordViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // nameof turns the resource property into its key string, so a renamed string resource
            // breaks the build here rather than failing silently at runtime.
            bindingSet.Bind(_titleTextView).ToLocalizationId(nameof(LanguageStrings.ChangePasswordTitle));

            bindingSet.Bind(_backButton)
                      .To(vm => vm.CloseCommand);

            bindingSet.Bind(_subtitleTextView).ToLocalizationId(nameof(LanguageStrings.ChangePasswordSubtitle));

            bindingSet.Bind(_oldPasswordTitleTextView).ToLocalizationId(nameof(LanguageStrings.ChangePasswordOldPasswordTitle));

            // The stroke turns red while IsOldPasswordInvalid is true and stays blue otherwise,
            // through GetStrokeColor.
            bindingSet.Bind(_oldPasswordCardView)
                      .For(v => v.StrokeColor)
                      .To(vm => vm.IsOldPasswordInvalid)
                      .WithConversion((bool value) => GetStrokeColor(value));

            bindingSet.Bind(_oldPasswordEditText)
                      .To(vm => vm.OldPassword);

            bindingSet.Bind(_invalidOldPasswordTitleTextView).ToLocalizationId(nameof(LanguageStrings.ChangePasswordInvalidOldPassword));

            // The error label and the red stroke above share IsOldPasswordInvalid, so they always
            // appear and disappear together.
            bindingSet.Bind(_invalidOldPasswordTitleTextView)
                      .For(v => v.BindVisible())
                      .To(vm => vm.IsOldPasswordInvalid);

            bindingSet.Bind(_passwordRequirementsTextView).ToLocalizationId(nameof(LanguageStrings.ChangePasswordRequirementsTitle));

            bindingSet.Bind(_passwordRequirement0TextView).ToLocalizationId(nameof(LanguageStrings.ChangePasswordRequirement0));
            // Each of the four requirement rows shows its own start icon from one flag: row 0
            // MatchLength, row 1 MatchLiterals, row 2 MatchNumbers, row 3 MatchHyphen. For
            // example, MatchNumbers true gives icon_match on row 2.
            bindingSet.Bind(_passwordRequirement0TextView)
                      .For(v => v.BindCompoundDrawableStart())
                      .To(vm => vm.MatchLength)
                      .WithConversion((bool value) => GetMatchDrawable(value));
            
            bindingSet.Bind(_passwordRequirement1TextView).ToLocalizationId(nameof(LanguageStrings.ChangePasswordRequirement1));
            bindingSet.Bind(_passwordRequirement1TextView)
                      .For(v => v.BindCompoundDrawableStart())
                      .To(vm => vm.MatchLiterals)
                      .WithConversion((bool value) => GetMatchDrawable(value));
            
            bindingSet.Bind(_passwordRequirement2TextView).ToLocalizationId(nameof(LanguageStrings.ChangePasswordRequirement2));
            bindingSet.Bind(_passwordRequirement2TextView)
                      .For(v => v.BindCompoundDrawableStart())
                      .To(vm => vm.MatchNumbers)
                      .WithConversion((bool value) => GetMatchDrawable(value));
            
            bindingSet.Bind(_passwordRequirement3TextView).ToLocalizationId(nameof(LanguageStrings.ChangePasswordRequirement3));
            bindingSet.Bind(_passwordRequirement3TextView)
                      .For(v => v.BindCompoundDrawableStart())
                      .To(vm => vm.MatchHyphen)
                      .WithConversion((bool value) => GetMatchDrawable(value));
            
            bindingSet.Bind(_newPasswordTitleTextView).ToLocalizationId(nameof(LanguageStrings.ChangePasswordNewPasswordTitle));

            // The new-password card uses ShowInvalidNewPassword, not the individual Match flags,
            // so its red stroke appears only when the view model decides to show the error.
            bindingSet.Bind(_newPasswordCardView)
                      .For(v => v.StrokeColor)
                      .To(vm => vm.ShowInvalidNewPassword)
                      .WithConversion((bool value) => GetStrokeColor(value));

            bindingSet.Bind(_newPasswordEditText)
                      .To(vm => vm.NewPassword);

            // The new password stays uneditable until IsOldPasswordMatchesLength becomes true.
            bindingSet.Bind(_newPasswordEditText)
                      .For(v => v.Enabled)
                      .To(vm => vm.IsOldPasswordMatchesLength);

            bindingSet.Bind(_confirmPasswordTitleTextView).ToLocalizationId(nameof(LanguageStrings.ChangePasswordRepeatNewPasswordTitle));

            bindingSet.Bind(_confirmPasswordEditText)
                      .To(vm => vm.ConfirmPassword);

            // MvxAndValueCombiner ANDs the two flags. Old length true with the pattern false gives
            // false, so the field stays disabled. Only true and true enable it.
            bindingSet.Bind(_confirmPasswordEditText)
                      .For(v => v.Enabled)
                      .ByCombining(new MvxAndValueCombiner(), vm => vm.IsOldPasswordMatchesLength, vm => vm.NewPasswordMatchesPattern);

            // The confirmation card and the "not equal" label below both follow
            // ShowNotEqualPaswords, so the red stroke and the message toggle together.
            bindingSet.Bind(_confirmPasswordCardView)
                      .For(v => v.StrokeColor)
                      .To(vm => vm.ShowNotEqualPaswords)
                      .WithConversion((bool value) => GetStrokeColor(value));

            bindingSet.Bind(_passwordsNotEqualTextView).ToLocalizationId(nameof(LanguageStrings.ChangePasswordPasswordsNotEqualTitle));

            bindingSet.Bind(_passwordsNotEqualTextView)
                      .For(v => v.BindVisible())
                      .To(vm => vm.ShowNotEqualPaswords);

            // Text is named explicitly as the target because the plain binding below uses the
            // button's default target for the command.
            bindingSet.Bind(_saveButton).For(v => v.Text).ToLocalizationId(nameof(LanguageStrings.SaveTitle));

            bindingSet.Bind(_saveButton)
                      .To(vm => vm.SaveCommand);
        }

        /// <summary>
        /// Returns a drawable resource id, not a bitmap: true maps to icon_match and false to
        /// icon_not_match.
        /// </summary>
        private int GetMatchDrawable(bool value)
        {
            return value ? Resource.Drawable.icon_match : Resource.Drawable.icon_not_match;
        }

        /// <summary>
        /// The flag means "show an error", so true selects the red _invalidColor and false the blue
        /// _normalColor.
        /// </summary>
        private int GetStrokeColor(bool value)
        {
            return value ? _invalidColor : _normalColor;
        }
	}
}
