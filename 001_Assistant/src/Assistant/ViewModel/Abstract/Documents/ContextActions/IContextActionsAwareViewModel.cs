/*
 * Declares document status handling for view models: request a document's state for an action
 * type, then execute the status change. TEntity must be a class implementing IDocumentItemEntity
 * for that action type.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Sales;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Abstract.Documents.ContextActions;

public interface IContextActionsAwareViewModel<TEntity, TActionType>: IMvxNotifyPropertyChanged
    where TEntity: class, IDocumentItemEntity<TActionType>
    where TActionType: struct
{
    Task<DocumentStateEntity<TActionType>> RequestDocumentStateAsync(TEntity documentItemEntity, TActionType type);

    Task ExecuteChangeDocumentStatusAsync(TEntity documentItemEntity, TActionType type);
}
