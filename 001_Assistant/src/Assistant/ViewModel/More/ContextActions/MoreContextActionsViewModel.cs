/*
 * Maps each option of the context menu to a callback supplied by the caller, so the menu performs
 * no navigation itself. The dialog goes to the base class, and OnMenuItemSelectedAsync switches on
 * the selected option type and awaits the matching delegate.
 */
using System;
using System.Threading.Tasks;
using Assistant.Data.Entities.ContextActions;
using Assistant.Data.Enums;
using Assistant.EventArgs;
using Assistant.ViewModel.Abstract.ContextActions;
using RENRILIO.Dialog;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.More.ContextActions;

public class MoreContextActionsViewModel : EnumContextActionsViewModel<ContextOptionType>
{
    /// <summary>
    /// The four delegates are fixed at construction, and each is awaited, so handling a selection
    /// completes only after its action finishes.
    /// </summary>
    private readonly Func<Task> _openSettingsFunc;
    private readonly Func<Task> _openNotificationsSettingsFunc;
    private readonly Func<Task> _openPasswordChangeFunc;
    private readonly Func<Task> _logOutFunc;
    
    public MoreContextActionsViewModel(
        IDialog dialog,
        Func<Task> openSettingsFunc,
        Func<Task> openNotificationsSettingsFunc,
        Func<Task> openPasswordChangeFunc,
        Func<Task> logOutFunc)
        : base(dialog)
    {
        _openSettingsFunc = openSettingsFunc;
        _openNotificationsSettingsFunc = openNotificationsSettingsFunc;
        _openPasswordChangeFunc = openPasswordChangeFunc;
        _logOutFunc = logOutFunc;
    }

    public override async Task OnMenuItemSelectedAsync(
        ContextMenuItemSelectedArgs<IGenericContextActionEntity<ContextOptionType>, ContextOptionType> args)
    {
        // Any option type other than the four listed below is ignored silently.
        switch (args.Type)
        {
            case ContextOptionType.Settings:
                await _openSettingsFunc();
                break;
            
            case ContextOptionType.NotificationsSettings:
                await _openNotificationsSettingsFunc();
                break;
            
            case ContextOptionType.ChangePassword:
                await _openPasswordChangeFunc();
                break;
            
            case ContextOptionType.LogOut:
                await _logOutFunc();
                break;
        }
    }
}
