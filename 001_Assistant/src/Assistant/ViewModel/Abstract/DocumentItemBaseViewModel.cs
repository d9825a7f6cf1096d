namespace Assistant.ViewModel.Abstract;

using Data.Entities.Documents.Catalog;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using ViewModel.Documents.ContextActions;
using System.Linq.Expressions;
using Data.Enums.Catalog;
using Resources;
using Extensions;

public abstract class DocumentItemBaseViewModel : GenericDocumentItemBaseViewModel<DocumentItemEntity<ActionType>, ActionType>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentItemBaseViewModel"/> class.
    /// </summary>
    /// <param name="createContextMenuCommand">The command to create context menu.</param>
    /// <param name="localizationFacade">The localization facade.</param>
    /// <param name="documentItemEntity">The document entity.</param>
    protected DocumentItemBaseViewModel(ISafeCommand<DocumentItemEntity<ActionType>> createContextMenuCommand, ILocalizationFacade localizationFacade, DocumentItemEntity<ActionType> documentItemEntity)
        : base(documentItemEntity, createContextMenuCommand, localizationFacade, documentItemEntity.Id, documentItemEntity.Name)
    {
        // The creation date is formatted once here. CreatedAt is get-only and is not raised on a
        // language change, so it keeps its first formatting.
        this.CreatedAt = Entity.DateOfCreation.GetFormattedCreationDate(true);
        this.Status = this.Entity.DocumentState.CompositeStateEntity.CompositeStatus;
    }

    /// <summary>
    /// A null AuthorName falls back to the localized placeholder. This is evaluated on each read.
    /// </summary>
    public override string Subtitle => Entity.AuthorName ?? Strings.ClientNameNotSet;

    /// <inheritdoc/>
    public override string CreatedAt { get; }

    /// <summary>
    /// Gets or sets the composite status of the document.
    /// </summary>
    public DocumentCompositeState Status
    {
        get => this._status;
        set => SetProperty(ref this._status, value);
    }

    /// <inheritdoc/>
    public override void OnLanguageChanged()
    {
        base.OnLanguageChanged();
        // The status value is unchanged. The notification only makes bindings re-read it under the
        // new language.
        RaisePropertyChanged(() => Status);
    }

    private DocumentCompositeState _status;
}
