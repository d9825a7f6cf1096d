/*
 * Connects the price-label screens to backend services, turning their DTOs into entities the app
 * uses. The document list comes from the shared documents catalog service, while a single
 * document, creation and status changes go through the price-label service. Every backend call
 * uses the connectivity service's internet cancellation token. Reading a document rebuilds each
 * line as an editable price tag carrying product data and an optional format. Creating documents
 * sends one request per creation DTO at the same time, then attaches the caller's own tag entities
 * to each created document.
 */
using Assistant.Data;
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Catalog;
using Assistant.Data.Dtos.Documents.Services.QuickAction;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Documents;
using Assistant.Extensions;
using Assistant.Mappers;
using Assistant.Mappers.Catalog;
using Assistant.Services;
using RENRILIO.Data.Entities;
using RENRILIO.Data.Mappers;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.Reporting;

namespace Assistant.Managers;

/// <summary>
/// Менеджер для работы с ценниками.
/// </summary>
public class PriceLabelsManager : IPriceLabelsManager
{
    /// <summary>
    /// Сервис для работы с документами типа "Ценник".
    /// </summary>
    private readonly IPriceLabelsService _priceLabelsService;

    /// <summary>
    /// Сервис для работы с каталогов документов.
    /// </summary>
    private readonly IDocumentsCatalogService _documentsCatalogService;

    /// <summary>
    /// Сервис для проверки подключения к интернету.
    /// </summary>
    private readonly IConnectivityService _connectivityService;

    /// <summary>
    /// Конструктор для привязки необходимых данных через DI.
    /// </summary>
    /// <param name="priceLabelsService">Сервис для работы с документами.</param>
    /// <param name="documentsCatalogService">>Сервис для работы с каталогов документов.</param>
    /// <param name="connectivityService">Сервис для проверки подключения к интернету.</param>
    public PriceLabelsManager
    (
        IPriceLabelsService priceLabelsService,
        IDocumentsCatalogService documentsCatalogService,
        IConnectivityService connectivityService
    )
    {
        _priceLabelsService = priceLabelsService;
        _documentsCatalogService = documentsCatalogService;
        _connectivityService = connectivityService;
    }

    /// <summary>
    /// Получить список документов.
    /// </summary>
    /// <param name="filterEntity">Фильтр документов.</param>
    /// <param name="page">Номер страницы.</param>
    /// <param name="limit">Лимит объектов на странице.</param>
    /// <returns>Список товаров по фильтру.</returns>
    public async Task<PaginatedDataEntity< DocumentItemEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>>> GetDocumentsAsync
    (
        FilterEntity filterEntity,
        int page = 0,
        int limit = 20
    )
    {
        RenrilioLogger.Trace<PriceLabelsManager>();

        // The caller's page index is raised by one before it reaches the filter mapper, so page 0
        // is sent as 1 and page 2 as 3.
        var zeroBasedPageNumber = page + 1;
        var toFilter = FilterMapper.Map(filterEntity, zeroBasedPageNumber, limit);
        // The list is read through the catalog service rather than the price-label service, with
        // the filter built from the entity, page and limit.
        var toDocumentList = await _documentsCatalogService.FilterDocumentsAsync(toFilter, _connectivityService.InternetConnectionCancellationToken);
        // Each DocumentItemDto on the returned page is converted with DocumentItemMapper, while
        // the paging data is carried over by ToPaginatedData.
        var paginatedDataDocument = toDocumentList
            .ToPaginatedData<DocumentItemDto, DocumentItemEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>>
            (DocumentItemMapper.Map<Assistant.ViewModel.Documents.ContextActions.ActionType>);
        return paginatedDataDocument;
    }

    /// <summary>
    /// Получить документ по идентификатору.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    /// <returns>Документ.</returns>
    public async Task<PriceLabelEntity> GetDocumentAsync(long documentId)
    {
        RenrilioLogger.Trace<PriceLabelsManager>(("documentId", documentId.ToString()));

        var document = await _priceLabelsService.GetDocumentAsync(documentId, _connectivityService.InternetConnectionCancellationToken);
        // Only the document header is mapped here; the loop below adds the lines one at a time to
        // the mapped Items.
        var result = PriceListsMapper.Map(document);

        foreach (var priceLabelItemDto in document.Items)
        {
            // The good's online preview picture is preferred; when it is null or empty, an image
            // path is taken from the good type using the line's Articul.
            var image = priceLabelItemDto.Good.OnlineProperties?.PreviewPicture;

            if (image.IsNullOrEmpty())
            {
                image = priceLabelItemDto.Good.GoodType.GetImagePathByVendorCode
                (
                    priceLabelItemDto.Articul
                );
            }

            // Each line becomes an editable price tag that wraps a product built from the good's
            // fields and online properties, plus the document id.
            var vMutablePriceTagEntity = new MutablePriceTagEntity
            (
                new Data.Entities.Assortment.Goods.Product.ProductEntity
                (
                    priceLabelItemDto.Good.Id,
                    priceLabelItemDto.Good.GoodType,
                    priceLabelItemDto.Good.OnlineProperties?.Price,
                    priceLabelItemDto.Good.OnlineProperties?.OldPrice,
                    priceLabelItemDto.Good.BarCode,
                    priceLabelItemDto.Good.VendorCode,
                    priceLabelItemDto.Good.Name,
                    image,
                    null,
                    priceLabelItemDto.Good.MapToUnitEntity(),
                    true,
                    priceLabelItemDto.Good.GetBadges(),
                    priceLabelItemDto.Good.IsEkd,
                    priceLabelItemDto.Good.IsAut,
                    priceLabelItemDto.Good.OnlineProperties?.BrandImage?.File?.Source,
                    priceLabelItemDto.Good.OnlineProperties?.Images?.Select(i => i.Path).ToList(),
                    priceLabelItemDto.Good.OnlineProperties?.Properties?.DisplayProperties
                        ?.Map()
                        .ToList(),
                    priceLabelItemDto.Good.OnlineProperties?.DetailText
                ),
                documentId,
                document.PricelabelType is null
                    ? null
                    :
                    [
                        new MutablePriceTagFormatEntity
                        (
                            document.PricelabelFormatId,
                            priceLabelItemDto.Good.Id,
                            document.PricelabelTypeId,
                            document.PricelabelType.Name,
                            (int)priceLabelItemDto.Quantity
                        )
                    ]
            );

            // If the mapped document has no Items list, the built tag is dropped without any
            // error.
            result.Items?.Add(vMutablePriceTagEntity);
        }


        return result;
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
        // Status changes share ChangeDocumentStateAsync, which differs only in the action sent.
        return ChangeDocumentStateAsync(documentId, Data.Enums.Documents.DocumentStatusAction.Delete);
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
        return ChangeDocumentStateAsync(documentId, Data.Enums.Documents.DocumentStatusAction.Recover);
    }

    /// <summary>
    /// Создание документов.
    /// </summary>
    /// <param name="entities">Документы для создания.</param>
    public async Task<IList<PriceLabelEntity>> CreateDocumentsAsync(IList<MutablePriceTagEntity> entities)
    {
        RenrilioLogger.Trace<PriceLabelsManager>();

        // Each creation DTO produced from the entities becomes its own backend request below.
        var documents = PriceListsMapper.ToPriceLabelItems(entities);

        // ToList starts every request at once and keeps the task objects. Without it, enumerating
        // the Select again in the loop would send every request a second time.
        var createPriceLabelDtoTasks = documents
            .Select(createPriceLabelDocumentDto => _priceLabelsService
                .CreateDocumentAsync(createPriceLabelDocumentDto, _connectivityService.InternetConnectionCancellationToken)
            )
            .ToList();

        // If any request fails, the awaited exception stops the method, and the results of
        // requests that succeeded are not returned.
        await Task.WhenAll(createPriceLabelDtoTasks);

        var mutablePriceLabelDocuments = new List<PriceLabelEntity>();

        // The tasks are read in the same order as the creation DTOs, so the returned documents
        // follow that order.
        foreach (var createPriceLabelDto in createPriceLabelDtoTasks)
        {
            // Each returned line is matched to the first input entity whose ProductId equals its
            // GoodId, and lines without a match are skipped. Example: the response has GoodIds 5
            // and 7 but only product 5 was passed in, so the list holds just the entity for 5.
            var actualMutablePriceTagEntity = createPriceLabelDto.Result.Items
                .Select(priceLabelItemDto => entities
                    .FirstOrDefault(e => e.ProductId == priceLabelItemDto.GoodId))
                .Where(mutablePriceTagEntity => mutablePriceTagEntity is not null)
                .ToList();
            var priceLabelEntity = createPriceLabelDto.Result.Map();
            // The mapped lines are replaced by the caller's own entities, so their formats and
            // product data are kept. If Items is null, the mapped document is added without lines.
            priceLabelEntity.Items?.ReplaceWith(actualMutablePriceTagEntity);
            mutablePriceLabelDocuments.Add(priceLabelEntity);
        }

        return mutablePriceLabelDocuments;
    }

    /// <summary>
    /// Изменить статус документа.
    /// </summary>
    /// <param name="documentId">Идентификатор документа.</param>
    /// <param name="action">Действие для документа.</param>
    private async Task<DocumentStateEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>> ChangeDocumentStateAsync
    (
        long documentId,
        DocumentStatusAction action
    )
    {
        RenrilioLogger.Trace<PriceLabelsManager>
        (
            ("documentId", documentId.ToString()),
            ("action", action.GetDescription())
        );

        // The DTO sends only the document id and the action; the server's reply decides the
        // resulting state.
        var state = new ChangeDocumentStatusDto
        {
            DocumentId = documentId,
            Action = action
        };

        var stateDto = await _priceLabelsService.ChangeDocumentStatusAsync(state, _connectivityService.InternetConnectionCancellationToken);

        // The mapper is given an empty quick-action list, so no quick actions come from this call.
        return stateDto.Map<Assistant.ViewModel.Documents.ContextActions.ActionType>(Enumerable.Empty<QuickActionDto>().ToList());
    }
}
