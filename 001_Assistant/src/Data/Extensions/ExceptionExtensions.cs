/*
 * Extension methods that react to access, permission, network and validation exceptions, mostly by
 * navigating to a denial page or showing an error dialog through the supplied navigation manager
 * or dialog.
 */
using CheckAccess = Assistant.Data.Enums.CheckAccess;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums;
using Assistant.Data.Enums.Services;
using Assistant.Exceptions;
using Assistant.ViewModel.Denied;
using RENRILIO.Dialog;
using RENRILIO.MVVM.Navigation.Managers;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;
using RENRILIO.Extensions;
using Microsoft.Maui.ApplicationModel;
using ExceptionExtensions = RENRILIO.Extensions.ExceptionExtensions;

namespace Assistant.Extensions;

public static class ExceptionExtensions
{
    public static async Task HandleAndNavigateAsync(this UserAccessDeniedException userAccessDeniedException, INavigationManager navigationManager, PageViewModel viewModel = null)
    {
        // Only the two listed deny reasons open the access-denied page. Other reasons navigate
        // nowhere, but a given view model is still closed.
        switch (userAccessDeniedException.DenyReason)
        {
            case CheckAccess.Reason.PotamusAccountAbsence or CheckAccess.Reason.AppVersionOutDate:
                await navigationManager.NavigateAsync<AccessDeniedViewModel, CheckAccess.Reason>(userAccessDeniedException.DenyReason);
                break;

            default:
                await Task.CompletedTask;
                break;
        }

        if (viewModel != null)
        {
            navigationManager.CloseAsync(viewModel);
        }
    }

    public static Task HandleAndNavigateAsync(this PermissionDeniedException permissionDeniedException, INavigationManager navigationManager)
    {
        permissionDeniedException.Handle();

        // The switch has a single Camera arm, so any other permission makes the switch expression
        // throw after the exception has been handled.
        return permissionDeniedException.Permission switch
        {
            Permissions.Camera => navigationManager.NavigateAsync<CameraPermissionDeniedViewModel, bool>(),
        };
    }

    public static bool CheckIsNoInternetConnectionException(this Exception exception)
    {
        // True for an inner WebException with ConnectFailure or Timeout status, or when the
        // exception itself is an HttpRequestException, a WebException or an
        // OperationCanceledException, which also covers TaskCanceledException.
        var isConnectionFail = exception.InnerException is WebException webException
                               && (webException.Status == WebExceptionStatus.ConnectFailure
                                   || webException.Status == WebExceptionStatus.Timeout);

        return isConnectionFail
               || exception is HttpRequestException or OperationCanceledException or WebException;
    }
    
    public static async Task HandleValidationExceptionAsync(this ValidationFailedException validationFailedException, IDialog dialog, IImmutableList<CategoryEntity> metadata)
    {
        // Only keys starting with "$." are used, and every "$." is removed, so "$.weight" becomes
        // "weight" before its label is looked up in the Calc scope of the metadata.
        var keysArray = validationFailedException.ValidationErrors.Keys
            .Where(key => key.StartsWith("$."))
            .Select(key => key.Replace("$.",  string.Empty));
        
        var messageString = new StringBuilder();
        messageString.AppendLine(Resources.Strings.TransportDocumentsValidationErrorString);

        foreach (var key in keysArray)
        {
            var propertyName = metadata.GetProperty(key, ServicesScope.Calc)?.Label;
            
            // Keys without a matching property or label are skipped, so the dialog may show only
            // the header line.
            if (propertyName is not null)
            {
                messageString.AppendLine($"• {propertyName}");
            }
        }

        var message = messageString.ToString();
        await dialog.ShowAsync(Resources.Strings.ErrorTitle, message, "Ок");
    }
}
