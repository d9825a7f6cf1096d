/*
 * Lists login failure kinds. Each Description stores a Strings resource key name through nameof;
 * for example, Unauthorised maps to "LoginOrPasswordIsIncorrectText".
 */
using System.ComponentModel;
using AppLocales = Assistant.Resources.Strings;

namespace Assistant.ViewModel.Enums;

public enum LoginError
{
    [Description(nameof(AppLocales.LoginOrPasswordIsIncorrectText))]
    Unauthorised,

    [Description(nameof(AppLocales.InvalidServerResponseText))]
    ServerResponseIssue,

    [Description(nameof(AppLocales.PotamusAccountAbsenceErrorText))]
    AccessDeniedDueToPotamusAccountAbsence,

    [Description(nameof(AppLocales.NoInternetConnectionText))]
    NoInternetConnection,

    [Description(nameof(AppLocales.UnknownExceptionErrorText))]
    UnknownException
}
