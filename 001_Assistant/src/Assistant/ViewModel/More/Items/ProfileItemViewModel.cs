/*
 * Presents the signed-in employee's profile row. Name, position and barcode come from the
 * EmployeeEntity, while the phone number and the at-work flag come from IUserContext. The barcode
 * and notification commands are passed in by the caller and only exposed here. The menu command
 * hands off to the shared MoreContextActionsViewModel. ProfilePhoto is the only property that
 * raises change notifications when it is assigned; the other properties are computed each time
 * they are read.
 */
using Assistant.Common;
using Assistant.Data.Entities.User;
using Assistant.Managers;
using Assistant.ViewModel.More.ContextActions;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using Microsoft.Maui.Storage;

namespace Assistant.ViewModel.More.Items;

public class ProfileItemViewModel : MvxLocalizableItemViewModel
{
    /// <summary>
    /// Only a phone string of exactly this length is reformatted; any other length is shown as
    /// stored, including the empty string used when the number is null.
    /// </summary>
    private const int PhoneNumberDigitsCount = 12;

    private readonly IUserContext _userContext;
    private readonly EmployeeEntity _employeeEntity;
    private readonly MoreContextActionsViewModel _contextActionsViewModel;

    private string _profilePhoto;

    public ProfileItemViewModel(
        ILocalizationFacade localizationFacade,
        IUserContext userContext,
        SafeAsyncCommand showFullScreenBarcodeCommand,
        SafeAsyncCommand editNotificationsSettingsCommand,
        EmployeeEntity employeeEntity,
        MoreContextActionsViewModel contextActionsViewModel
    ) : base(localizationFacade)
    {
        _userContext = userContext;
        _employeeEntity = employeeEntity;
        _contextActionsViewModel = contextActionsViewModel;

        // IsAtWork is read only once, here, so later changes in the user context do not reach this
        // item.
        IsAtWork = userContext.IsAtWork;
        RaisePropertyChanged(nameof(IsAtWork));

        ShowFullScreenBarcodeCommand = showFullScreenBarcodeCommand;
        EditNotificationsSettingsCommand = editNotificationsSettingsCommand;
        OpenMenuCommand = new SafeCommand(OpenMenuAsync);
    }

    public string FullName => GetFullName();

    public string Position => _employeeEntity.PositionEntity?.Name;

    public string PhoneNumber => GetPhoneNumber();

    public string Barcode => _employeeEntity.Barcode;

    public string ProfilePhoto
    {
        get => _profilePhoto;
        set => SetProperty(ref _profilePhoto, value);
    }

    // Employee is at work
    public bool IsAtWork { get; private set; }

    public SafeAsyncCommand ShowFullScreenBarcodeCommand { get; }

    public SafeAsyncCommand EditNotificationsSettingsCommand { get; }

    public SafeCommand OpenMenuCommand { get; }

    private string GetFullName()
    {
        return _employeeEntity.FullName;
    }

    private string GetPhoneNumber()
    {
        var phoneNumber = _userContext.PhoneNumber ?? string.Empty;
        if (phoneNumber.Length != PhoneNumberDigitsCount)
        {
            return phoneNumber;
        }

        // Splits the number into groups of 2, 3, 3 and 4 characters, so "123456789012" becomes
        // "+12 345 678 9012".
        return $"+{phoneNumber[..2]} {phoneNumber[2..5]} {phoneNumber[5..8]} {phoneNumber[8..]}";
    }

    private void OpenMenuAsync()
    {
        // Passes null to CreateContextMenu, and the context actions view model builds the menu
        // itself.
        _contextActionsViewModel.CreateContextMenu(null);
    }
}
