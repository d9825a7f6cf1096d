using Assistant.Data.Entities.Documents.Sales;
using RenrilioDocumentStatusAction = Assistant.Data.Enums.Documents.DocumentStatusAction;

namespace Assistant.Managers;

/// <summary>
/// Интерфейс для менеджера работы с экспресс-заказами.
/// </summary>
public interface IOrdersManager
{
    /// <summary>
    /// Создание нового документа типа заказ.
    /// </summary>
    /// <param name="customerName">Имя клиента.</param>
    /// <param name="customerPhone">Телефон клиента.</param>
    /// <param name="shipmentDate">Дата отгрузки.</param>
    /// <param name="firstPaymentPart">Предоплата.</param>
    /// <param name="storeId">Id подключенного магазина 2.0.</param>
    /// <param name="items">Список товаров в документе.</param>
    /// <returns>Созданный документ.</returns>
    Task<OrderEntity> CreateOrderAsync
    (
        string customerName,
        string customerPhone,
        DateTimeOffset shipmentDate,
        int firstPaymentPart,
        long? storeId,
        IList<SaleItemBaseEntity> items
    );

    /// <summary>
    /// Обновление списка товаров в созданном заказе.
    /// </summary>
    /// <param name="id">Идентификатор заказа.</param>
    /// <param name="items">Список товаров в документе.</param>
    /// <returns>Созданный документ.</returns>
    Task<OrderEntity> UpdateOrderAsync
    (
        long id,
        IList<SaleItemBaseEntity> items
    );

    /// <summary>
    /// Отправить ссылку на документ в WhatsApp.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    /// <param name="customerPhone">Номер телефона пользователя.</param>
    Task SendDocumentLinkAsync(long documentId, string customerPhone);

    /// <summary>
    /// Получить документ по идентификатору.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    Task<OrderEntity> GetDocumentAsync(long documentId);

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
    /// Провести документ.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    Task<DocumentStateEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>> RollDocumentAsync(long documentId);

    /// <summary>
    /// Распровести документ.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    Task<DocumentStateEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>> UnrollDocumentAsync(long documentId);

    /// <summary>
    /// Получить список магазинов для торговой площадки.
    /// </summary>
    /// <param name="marketId">Идентификатор торговой площадки.</param>
    /// <returns>Список магазинов.</returns>
    Task<IList<MarketStoreEntity>> GetMarketStoresAsync(long? marketId);
}
