using Assistant.Data.Dtos.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Documents;
using RENRILIO.Data.Entities;

namespace Assistant.Managers;

/// <summary>
/// Интерфейс для менеджера работы с ценниками.
/// </summary>
public interface IPriceLabelsManager
{
    /// <summary>
    /// Получить список документов.
    /// </summary>
    /// <param name="filterEntity">Фильтр документов.</param>
    /// <param name="page">Номер страницы.</param>
    /// <param name="limit">Лимит объектов на странице.</param>
    /// <returns>Список товаров по фильтру.</returns>
    /// <exception cref="BusinessException">Выбрасывается при попытке вызвать метод на бэкенде, когда в API кеше не было найдено значение по ключу.</exception>
    Task<PaginatedDataEntity<DocumentItemEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>>> GetDocumentsAsync
    (
        FilterEntity filterEntity,
        int page = 0,
        int limit = 20
    );

    /// <summary>
    /// Получить документ по идентификатору.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    /// <returns>Документ.</returns>
    /// <exception cref="BusinessException">Выбрасывается при попытке вызвать метод на бэкенде, когда в API кеше не было найдено значение по ключу.</exception>
    Task<PriceLabelEntity> GetDocumentAsync(long documentId);

    /// <summary>
    /// Пометить документ на удаление.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    Task<DocumentStateEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>> MarkDocumentAsDeletedAsync(long documentId);

    /// <summary>
    /// Восстановить документ помеченый на удаление.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    Task<DocumentStateEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>> RestoreMarkAsDeletedDocumentAsync(long documentId);

    /// <summary>
    /// Создание документов.
    /// </summary>
    /// <param name="entities">Документы для создания.</param>
    Task<IList<PriceLabelEntity>> CreateDocumentsAsync(IList<MutablePriceTagEntity> entities);
}
