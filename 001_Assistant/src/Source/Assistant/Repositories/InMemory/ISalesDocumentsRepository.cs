using MvvmCross.ViewModels;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Repositories;

/// <summary>
/// Sales documents catalog repository.
/// </summary>
public interface ISalesDocumentsRepository : IMvxNotifyPropertyChanged
{
    /// <summary>
    /// Documents collection loaded from server.
    /// </summary>
    PaginatedExtendedObservableCollection<DocumentItemEntity<ActionType>> SalesDocuments { get; }
}
