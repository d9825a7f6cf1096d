/*
 * Error-dialog view model that takes its texts and its confirmation action from navigation
 * arguments passed to Prepare.
 */
using RENRILIO.Commands;
using RENRILIO.ViewModel.Abstract;
using System;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.ViewModel.Dialog.NavigationArgs;

namespace RENRILIO.ViewModel.Dialog
{
    public class SomethingWentWrongDialogViewModel : DialogViewModel, IViewModel<IDialogNavigationArgs>
    {
        public string Title { get; private set; }

        public ISafeCommand ConfirmationCommand { get; private set; }

        public string ConfirmationTitle { get; private set; }
        
        public void Prepare(IDialogNavigationArgs args)
        {
            RenrilioLogger.Trace<SomethingWentWrongDialogViewModel>(("args",args?.ToString()));
            
            // Null, or any argument type other than SomethingWentWrongDialogNavigationArgs, is
            // thrown and handled; in that case Title, ConfirmationCommand and ConfirmationTitle
            // stay null.
            switch (args)
            {
                case null:
                    new ShouldNotBeNullException(nameof(args)).ThrowThenHandle<SomethingWentWrongDialogViewModel>();
                    break;
                case SomethingWentWrongDialogNavigationArgs navigationArgs:
                    Setup(navigationArgs);
                    break;
                default:
                    new ArgumentException($"{nameof(args)} should be the instance of type {nameof(SomethingWentWrongDialogNavigationArgs)}")
                        .ThrowThenHandle<SomethingWentWrongDialogViewModel>();
                    break;
            }
        }

        private void Setup(SomethingWentWrongDialogNavigationArgs navigationArgs)
        {
            RenrilioLogger.Trace<SomethingWentWrongDialogViewModel>(("navigationArgs",navigationArgs.ToString()));
            
            Title = navigationArgs.Title;
            // The caller's command is wrapped rather than exposed directly. On confirm, closing
            // the dialog starts without being awaited, and then the caller's command runs; if
            // either command is null, it is skipped.
            ConfirmationCommand = new SafeCommand(() =>
            {
                CloseCommand?.ExecuteAsync(false);
                navigationArgs.ConfirmationCommand?.Execute();
            });
            ConfirmationTitle = navigationArgs.ConfirmationTitle;
        }
    }
}
