using Assistant.Data.Entities.Documents.Sales;
using Assistant.Extensions;
using Assistant.Mappers;
using Assistant.Mappers.Catalog;
using Assistant.Services;
using RENRILIO.Platform;
using RENRILIO.Reporting;
using RenrilioDocumentStatusAction = Assistant.Data.Enums.Documents.DocumentStatusAction;

namespace Assistant.Managers;

/// <summary>
/// Менеджер для работы с заказами.
/// </summary>
public class OrdersManager : IOrdersManager
{
    /// <summary>
    /// Сервис для работы с документами типа "ЭкспрессЗаказ".
    /// </summary>
    private IOrdersService _ordersService;

    /// <summary>
    /// Сервис для проверки подключения к интернету.
    /// </summary>
    private readonly IConnectivityService _connectivityService;

    /// <summary>
    /// Конструктор для привязки необходимых данных через DI.
    /// </summary>
    /// <param name="ordersService">Сервис для работы с документами.</param>
    /// <param name="connectivityService">Сервис для проверки подключения к интернету.</param>
    public OrdersManager
    (
        IOrdersService ordersService,
        IConnectivityService connectivityService
    )
    {
        _ordersService = ordersService;
        _connectivityService = connectivityService;
    }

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
    public async Task<OrderEntity> CreateOrderAsync
    (
        string customerName,
        string customerPhone,
        DateTimeOffset shipmentDate,
        int firstPaymentPart,
        long? storeId,
        IList<SaleItemBaseEntity> items
    )
    {
        // Reading items.Count here means a null items list throws before any request is built. The
        // customer name and phone are written to the trace as given.
        RenrilioLogger.Trace<OrdersManager>
        (new[] {
            ("customerName", customerName),
            ("customerPhone", customerPhone),
            ("shipmentDate", shipmentDate.ToString()),
            ("firstPaymentPart", firstPaymentPart.ToString()),
            ("Count", items.Count.ToString())
        });

        // The order goes inside the generic create envelope. The goods list is converted by
        // SalesDocumentsMapper, and storeId may stay null.
        var toCreateDocument = new Data.Dtos.Documents.Sales.Create.TradeDocumentToCreateDto
        <Data.Dtos.Documents.Sales.Create.CreateOrderDocumentDto>
        {
            CreateDocument = new Data.Dtos.Documents.Sales.Create.CreateOrderDocumentDto
            {
                CustomerName = customerName,
                CustomerPhone = customerPhone,
                ShipmentDate = shipmentDate,
                FirstPaymentPart = firstPaymentPart,
                StoreId = storeId,
                Items = SalesDocumentsMapper.Map(items)
            }
        };

        // The request is bound to the connectivity service's token, not to one from the caller, so
        // callers of this manager have no way to cancel it themselves.
        var result = await _ordersService.CreateOrderDocumentAsync
        (
            toCreateDocument,
            _connectivityService.InternetConnectionCancellationToken
        );
        
        return result.Map();
    }

    /// <summary>
    /// Обновление списка товаров в созданном заказе.
    /// </summary>
    /// <param name="id">Идентификатор заказа.</param>
    /// <param name="items">Список товаров в документе.</param>
    /// <returns>Созданный документ.</returns>
    public async Task<OrderEntity> UpdateOrderAsync
    (
        long id,
        IList<SaleItemBaseEntity> items
    )
    {
        // As in creation, a null items list throws on Count before anything is sent.
        RenrilioLogger.Trace<OrdersManager>
        (
            ("id", id.ToString()),
            ("Count", items.Count.ToString())
        );

        // Only the id and the goods list are sent. Customer details, shipment date and prepayment
        // are not part of this update.
        var toUpdateDocument = new Data.Dtos.Documents.Sales.Update.TradeDocumentToUpdateDto
        <Data.Dtos.Documents.Sales.Update.UpdateOrderDto>
        {
            UpdateDocument = new Data.Dtos.Documents.Sales.Update.UpdateOrderDto
            {
                Id = id,
                Items = SalesDocumentsMapper.Map(items)
            },
        };

        var result = await _ordersService.UpdateDocumentAsync
        (
            toUpdateDocument,
            _connectivityService.InternetConnectionCancellationToken
        );

        return result.Map();
    }

    /// <summary>
    /// Отправить ссылку на документ в WhatsApp.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    /// <param name="customerPhone">Номер телефона пользователя.</param>
    public Task SendDocumentLinkAsync(long documentId, string customerPhone)
    {
        RenrilioLogger.Trace<OrdersManager>
        (
            ("documentId", documentId.ToString()),
            ("customerPhone", customerPhone)
        );
        var toDocumentLink = new Data.Dtos.Documents.Sales.SendDocumentLinkDto
        {
            DocumentId = documentId,
            Phone = customerPhone
        };

        // The service task is returned without awaiting, so the trace above is written even when
        // the request later fails, and any failure surfaces at the caller's await.
        return _ordersService.SendDocumentLinkAsync(toDocumentLink, _connectivityService.InternetConnectionCancellationToken);
    }

    /// <summary>
    /// Получить документ по идентификатору.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    public async Task<OrderEntity> GetDocumentAsync(long documentId)
    {
        RenrilioLogger.Trace<OrdersManager>(("documentId", documentId.ToString()));

        var result = await _ordersService.GetDocumentAsync(documentId, _connectivityService.InternetConnectionCancellationToken);

        return result.Map();
    }

    /// <summary>
    /// Провести документ.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    public Task<DocumentStateEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>> RollDocumentAsync
    (
        long documentId
    )
    {
        // Roll, Unroll, Delete and Recover all go through one helper and differ only in the action
        // value sent.
        return ChangeDocumentStateAsync(documentId, RenrilioDocumentStatusAction.Roll);
    }

    /// <summary>
    /// Распровести документ.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    public Task<DocumentStateEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>> UnrollDocumentAsync
    (
        long documentId
    )
    {
        return ChangeDocumentStateAsync(documentId, RenrilioDocumentStatusAction.Unroll);
    }

    /// <summary>
    /// Пометить документ на удаление.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    public Task<DocumentStateEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>> MarkDocumentAsDeletedAsync
    (
        long documentId
    )
    {
        return ChangeDocumentStateAsync(documentId, RenrilioDocumentStatusAction.Delete);
    }

    /// <summary>
    /// Восстановить документ помченый на удаление.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    public Task<DocumentStateEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>> RestoreMarkAsDeletedDocumentAsync
    (
        long documentId
    )
    {
        return ChangeDocumentStateAsync(documentId, RenrilioDocumentStatusAction.Recover);
    }

    /// <summary>
    /// Изменить статус документа.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    /// <param name="action">Действие для документа.</param>
    private async Task<DocumentStateEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>> ChangeDocumentStateAsync
    (
        long documentId,
        RenrilioDocumentStatusAction action
    )
    {
        // The action is logged by its description text rather than by its numeric value.
        RenrilioLogger.Trace<OrdersManager>
        (
            ("documentId", documentId.ToString()),
            ("action", action.GetDescription())
        );
        var state = new Data.Dtos.Documents.ChangeDocumentStatusDto
        {
            DocumentId = documentId,
            Action = action
        };

        var stateDto = await _ordersService.ChangeDocumentStatusAsync(state, _connectivityService.InternetConnectionCancellationToken);

        // No quick actions are supplied to the mapping, so the state is built from the service
        // response alone.
        return stateDto.Map<Assistant.ViewModel.Documents.ContextActions.ActionType>(Enumerable.Empty<Data.Dtos.Documents.Services.QuickAction.QuickActionDto>().ToList());
    }

    /// <summary>
    /// Получить список магазинов для торговой площадки.
    /// </summary>
    /// <param name="marketId">Идентификатор торговой площадки.</param>
    public async Task<IList<MarketStoreEntity>> GetMarketStoresAsync(long? marketId)
    {
        // A null marketId is written to the trace as an empty value, because Nullable ToString
        // returns an empty string when there is no value.
        RenrilioLogger.Trace<OrdersManager>(("marketId", marketId.ToString()));

        // A null marketId is passed to the service unchanged.
        var dtos = await _ordersService.GetMarketStoresAsync(marketId, _connectivityService.InternetConnectionCancellationToken);

        return dtos.Map();
    }
}
