/*
 * Validates an old, new and confirmation password as the user types, and submits a password
 * change. Each setter stores its text, raises change notifications for the flags that depend on
 * it, then asks SaveCommand to re-evaluate CanSaveNewPassword. The new password must match all
 * four regex rules held in _patterns. SaveAsync calls the user manager; on success it shows an
 * alert, logs out and navigates to login. If the API rejects the old password,
 * IsOldPasswordInvalid is set, and saving stays blocked until OldPassword is edited.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Assistant.Facades;
using Assistant.Managers;
using Assistant.Resources;
using Assistant.ViewModel.Login;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Exceptions;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel;

public class ChangePasswordViewModel : PageViewModel
{
    /// <summary>
    /// Minimum old password length for saving, checked by IsOldPasswordMatchesLength rather than by
    /// a pattern.
    /// </summary>
    private const int OldPasswordMinLength = 6;

    private readonly IAuthorizationFacade _authorizationFacade;
    private readonly IUserManager _userManager;
    private readonly IDialog _dialog;    

    private Regex? _regex;

    private string[] _patterns;

    private string _oldPassword = string.Empty;
    private string _newPassword = string.Empty;
    private string _confirmPassword = string.Empty;

    public ChangePasswordViewModel(
        IAuthorizationFacade authorizationFacade,
        IUserManager userManager,
        IDialog dialog)
    {
        _authorizationFacade = authorizationFacade;
        _userManager = userManager;
        _dialog = dialog;

        SaveCommand = new SafeAsyncCommand(SaveAsync, () => CanSaveNewPassword());

        // Index order matters: MatchLength uses [0] (six or more characters), MatchLiterals uses
        // [1] (at least one lowercase and one uppercase letter), MatchNumbers uses [2] (a digit)
        // and MatchHyphen uses [3] (a hyphen). For example, "Abc-12" passes all four.
        _patterns = new string[4] { "^.{6,}$", "(?=.*[a-z])(?=.*[A-Z])", @"\d+", "-{1}" };
    }

    public ISafeAsyncCommand SaveCommand { get; }

    public string OldPassword
    {
        get => _oldPassword;
        set
        {
            if (SetProperty(ref _oldPassword, value))
            {
                // Editing the old password clears the API rejection flag, so the user can retry
                // after a failed save.
                IsOldPasswordInvalid = false;
                RaisePropertyChanged(nameof(IsOldPasswordInvalid));
                RaisePropertyChanged(nameof(IsOldPasswordMatchesLength));
                SaveCommand.RaiseCanExecuteChanged();
            }
        }
    }

    public string NewPassword
    {
        get => _newPassword;
        set
        {
            if (SetProperty(ref _newPassword, value))
            {
                // Every pattern flag and the mismatch flag depend on the new password, so all
                // properties are refreshed at once.
                RaiseAllPropertiesChanged();
                SaveCommand.RaiseCanExecuteChanged();
            }
        }
    }

    public string ConfirmPassword
    {
        get => _confirmPassword;
        set
        {
            if (SetProperty(ref _confirmPassword, value))
            {
                RaisePropertyChanged(nameof(ShowNotEqualPaswords));
                SaveCommand.RaiseCanExecuteChanged();
            }
        }
    }

    public bool IsOldPasswordInvalid { get; set; }

    public bool IsOldPasswordMatchesLength => OldPassword.Length >= OldPasswordMinLength;

    public bool MatchLength => IsPasswordMatch(_patterns[0]);

    public bool MatchLiterals => IsPasswordMatch(_patterns[1]);

    public bool MatchNumbers => IsPasswordMatch(_patterns[2]);

    public bool MatchHyphen => IsPasswordMatch(_patterns[3]);

    /// <summary>
    /// Stays false while ConfirmPassword is empty, so no mismatch warning appears before the user
    /// starts confirming.
    /// </summary>
    public bool ShowNotEqualPaswords => NewPassword != ConfirmPassword && !string.IsNullOrEmpty(ConfirmPassword);

    public bool NewPasswordMatchesPattern => MatchLength && MatchLiterals && MatchNumbers && MatchHyphen;

    public bool ShowInvalidNewPassword => !string.IsNullOrEmpty(NewPassword) && !NewPasswordMatchesPattern;

    /// <summary>
    /// Evaluated by SaveCommand. It requires a non-empty old password of at least six characters, a
    /// new password meeting all four rules, an exact confirmation match and no pending old-password
    /// rejection.
    /// </summary>
    public bool CanSaveNewPassword()
    {
        return !string.IsNullOrEmpty(OldPassword)
            && IsOldPasswordMatchesLength
            && NewPasswordMatchesPattern
            && ConfirmPassword == NewPassword
            && !IsOldPasswordInvalid;
    }

    private async Task SaveAsync()
    {
        try
        {
            // The finally block resets this to Loaded whether the change succeeds, fails or
            // returns early.
            ViewModelState = ViewModelState.Loading;
            await _userManager.ChangePasswordAsync(
                oldPassword: OldPassword, 
                newPassword: NewPassword, 
                confirmPassword: ConfirmPassword);

            await _dialog.AlertAsync(
                Strings.ChangePasswordSuccess,
                Strings.CongratulationsTitle);

            // After a successful change the session is ended and the app returns to the login
            // page.
            await _authorizationFacade.LogoutAsync();
            _ = await NavigationManager.NavigateAsync<LoginViewModel>();
        }
        catch (ApiException)
        {
            // Any ApiException is treated as a wrong old password. The flag disables saving until
            // OldPassword is edited.
            IsOldPasswordInvalid = true;
            RaisePropertyChanged(nameof(IsOldPasswordInvalid));

            await _dialog.AlertAsync(
                Strings.ChangePasswordInvalidOldPasswordMessage,
                Strings.ErrorTitle);

            return;
        }
        catch
        {
            // Any other failure shows a generic server error and leaves the validation flags
            // unchanged.
            await _dialog.AlertAsync(
                Strings.AppServerError,
                Strings.ErrorTitle);

            return;
        }
        finally
        {
            ViewModelState = ViewModelState.Loaded;
        }
    }

    /// <summary>
    /// Matches against the backing field _newPassword. A new Regex is built from the pattern on
    /// each call and stored in _regex.
    /// </summary>
    private bool IsPasswordMatch(string pattern)
    {
        _regex = new Regex(pattern);
        return _regex.IsMatch(_newPassword);
    }
}
