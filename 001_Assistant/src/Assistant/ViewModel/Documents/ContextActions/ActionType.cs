/*
 * Lists the document context menu actions. Each value's Description holds the name of a Strings
 * resource key, written with nameof, not the localized text itself.
 */
using System.ComponentModel;
using AppLocales = Assistant.Resources.Strings;

namespace Assistant.ViewModel.Documents.ContextActions;

public enum ActionType
{
    /// <summary>
    /// For example, SendDocumentLink's Description is the string
    /// "ContextActionSendDocumentLinkTitle", which still has to be resolved against the Strings
    /// resources.
    /// </summary>
    [Description(nameof(AppLocales.ContextActionSendDocumentLinkTitle))]
    SendDocumentLink,

    [Description(nameof(AppLocales.ContextActionRollDocumentTitle))]
    RollDocument,

    [Description(nameof(AppLocales.ContextActionUnrollDocumentTitle))]
    UnrollDocument,

    [Description(nameof(AppLocales.ContextActionCreateNewDocumentFromTitle))]
    CreateNewDocumentFrom,

    [Description(nameof(AppLocales.ContextActionEditDocumentTitle))]
    EditDocument,

    [Description(nameof(AppLocales.ContextActionMarkToDeleteDocumentTitle))]
    MarkDocumentAsDeleted,

    [Description(nameof(AppLocales.ContextActionUnmarkToDeleteDocumentTitle))]
    RestoreMarkAsDeletedDocument,

    [Description(nameof(AppLocales.ContextActionPreviewDocumentTitle))]
    PreviewDocument
}
