/*
 * Extends the MvvmCross navigation service so that only one dialog view model is open at a time.
 * The navigate callbacks record the type of a view model implementing IDialogViewModel when it is
 * shown and clear it when any dialog closes. CanNavigate consults that type before deferring to
 * the base check, and path-based navigation is refused outright.
 */
using System;
using System.Threading.Tasks;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.ViewModel.Dialog;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace RENRILIO.Application;

public class NavigationService : MvxNavigationService
{
    /// <summary>
    /// Type of the open dialog, or null; this single field means at most one dialog is tracked.
    /// </summary>
    private Type currentDialogViewModelType;

    public NavigationService(IMvxViewModelLoader viewModelLoader, IMvxViewDispatcher viewDispatcher, IMvxIoCProvider iocProvider)
        : base(viewModelLoader, viewDispatcher, iocProvider)
    {
    }

    public override Task<bool> CanNavigate(string path)
    {
        // Path navigation always answers false after passing a NotSupportedException to
        // ThrowThenHandle.
        new NotSupportedException("This method of navigation currently is not supported!").ThrowThenHandle<NavigationService>();
        return Task.FromResult(false);
    }

    public override Task<bool> CanNavigate<TViewModel>()
    {
        return CanNavigate(typeof(TViewModel));
    }

    public override Task<bool> CanNavigate(Type viewModelType)
    {
        RenrilioLogger.Trace<NavigationService>(("viewModelType", viewModelType.FullName));
        
        // The field only ever holds a dialog type, so this refuses showing the same dialog twice.
        if (currentDialogViewModelType == viewModelType)
        {
            RenrilioLogger.Info<NavigationService>($"{viewModelType.FullName} cant be navigated because it is already active.");
            return Task.FromResult(false);
        }
        
        // A non-dialog view model may still open over a dialog; only a second dialog is refused.
        if (currentDialogViewModelType != null && typeof(IDialogViewModel).IsAssignableFrom(viewModelType))
        {
            new NotSupportedException("Currently NavigationService does not support multiple dialogs simultaneously.").ThrowThenHandle<NavigationService>();
            return Task.FromResult(false);
        }
        
        return base.CanNavigate(viewModelType);
    }

    protected override void OnDidClose(object sender, IMvxNavigateEventArgs e)
    {
        base.OnDidClose(sender, e);
        RenrilioLogger.Trace<NavigationService>(("ViewModel Type", e.ViewModel.GetType().FullName));

        if (e.ViewModel is IDialogViewModel)
        {
            // Any closing dialog clears the field, not only the one that was recorded.
            currentDialogViewModelType = null;
        }
    }

    protected override void OnDidNavigate(object sender, IMvxNavigateEventArgs e)
    {
        base.OnDidNavigate(sender, e);
        RenrilioLogger.Trace<NavigationService>(("ViewModel Type", e.ViewModel.GetType().FullName));
        
        if (e.ViewModel is IDialogViewModel)
        {
            currentDialogViewModelType =  e.ViewModel.GetType();
        }
    }
}
