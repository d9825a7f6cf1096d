/*
 * Builds a time-based one-time password generator for the signed-in user from an OTP record read
 * out of user storage. Loading starts in the constructor and runs asynchronously. Until it
 * finishes and raises change notifications, OtpObject is null and OtpLifetime is zero. If no
 * record exists or loading throws, a debug message is written and both stay unset.
 */
using System.Text;
using Assistant.Managers;
using Assistant.ViewModel.Abstract;
using RENRILIO.ViewModel;
using OtpNet;

namespace Assistant.ViewModel;

public class TOtpViewModel : PageViewModel, IOverridePresentationAttribute
{
    private readonly IUserContext _userContext;
        
    private bool _shouldOverridePresentation;

    public TOtpViewModel(IUserContext userContext)
    {
        _userContext = userContext;

        InitOtpObject();
    }

    public bool ShouldOverridePresentation
    {
        get => _shouldOverridePresentation;
        set => SetProperty(ref _shouldOverridePresentation, value);
    }

    public Totp? OtpObject { get; private set; }

    public int OtpLifetime { get; private set; }

    private async void InitOtpObject()
    {
        try
        {
            var otpEntity = await _userContext.GetOtpSecretFromStorageAsync();
            if (otpEntity == null)
            {
                System.Diagnostics.Debug.WriteLine("OTP secret not found in storage.");
                return;
            }

            OtpLifetime = otpEntity.TotpLifetime;
            RaisePropertyChanged(() => OtpLifetime);

            // The secret is the UTF-8 bytes of SecretHash. The record's lifetime is the time step
            // and its size is the digit count, with SHA-512 as the hash.
            OtpObject = new Totp(
                Encoding.UTF8.GetBytes(otpEntity.SecretHash),
                otpEntity.TotpLifetime,
                OtpHashMode.Sha512,
                otpEntity.TotpSize);
            RaisePropertyChanged(() => OtpObject);
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine($"Failed to initialise OTP object: {ex}");
        }
    }
}
