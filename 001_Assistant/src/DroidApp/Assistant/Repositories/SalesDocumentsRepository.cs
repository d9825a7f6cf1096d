using Assistant.Collections;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Enums.Catalog;
using Assistant.Database;
using Assistant.Database.Abstractions.LocalStorage;
using Assistant.Database.Abstractions.WerpFileStorage;
using Assistant.Documents.Search.Api;
using Assistant.Documents.Search.Sorting;
using Assistant.Documents.Search.Tagging;
using Assistant.Mappers.Documents.Catalog;
using Assistant.Providers.Network.Documents;
using Assistant.Utils;
using Assistant.ViewModel.Documents.ContextActions;
using Common.Extensions;
using ExpressionToODataLibrary;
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
