/*
 * Keeps the paged list of sales documents, typed with the document ActionType, in one collection.
 * It is created empty in the constructor behind a get-only property, so callers update it in
 * place.
 */
using Assistant.Collections;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Enums.Catalog;
using Assistant.Database;
using Assistant.Utils;
using Assistant.ViewModel.Documents.ContextActions;
using MvvmCross.ViewModels;

namespace Assistant.Repositories
{
    public class SalesDocumentsRepository : MvxNotifyPropertyChanged, ISalesDocumentsRepository
    {
        public SalesDocumentsRepository()
        {
            SalesDocuments = new PaginatedExtendedObservableCollection<DocumentItemEntity<ActionType>>();
        }
        
        public PaginatedExtendedObservableCollection<DocumentItemEntity<ActionType>> SalesDocuments { get; }
    }
}
