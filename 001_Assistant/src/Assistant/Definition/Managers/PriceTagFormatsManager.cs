using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Mappers;
using Assistant.Mappers.Catalog;
using Assistant.Services;
using RENRILIO.Reporting;

namespace Assistant.Managers;

/// <summary>
/// Менеджер для работы с форматами ценников.
/// </summary>
public class PriceTagFormatsManager : IPriceTagFormatsManager
{
    /// <summary>
    /// Сервис для работы с документами типа "Ценник".
    /// </summary>
    private readonly IPriceTagFormatsService _priceTagFormatsService;

    /// <summary>
    /// Конструктор для привязки необходимых данных через DI.
    /// </summary>
    /// <param name="priceTagFormatsService">Сервис для работы с документами.</param>
    public PriceTagFormatsManager(IPriceTagFormatsService priceTagFormatsService)
    {
        _priceTagFormatsService = priceTagFormatsService;
    }

    /// <summary>
    /// Получить список форматов ценников.
    /// </summary>
    /// <param name="companyId">Идентификатор компании.</param>
    /// <returns>Список форматов ценников.</returns>
    public async Task<IList<PriceTagFormatEntity>> GetAllFormatsAsync(long companyId)
    {
        RenrilioLogger.Trace<PriceTagFormatsManager>(("companyId", companyId.ToString()));

        // A default token is passed here, so unlike the document managers this call cannot be
        // cancelled and does not follow the connectivity service.
        var dtos = await _priceTagFormatsService.GetAllFormatsAsync(companyId, default);

        return dtos.Map();
    }

    /// <summary>
    /// Сохранить предпочтительные форматы.
    /// </summary>
    /// <param name="selectedPriceTagsIds">Список идентификаторов выбранных форматов ценника..</param>
    public Task SavePreferredPriceTagFormatsAsync(IEnumerable<long> selectedPriceTagsIds)
    {
        // The ids are joined with commas for the trace, so 3 and 7 give "3,7". An empty sequence
        // is logged as an empty value.
        RenrilioLogger.Trace<PriceTagFormatsManager>(("selectedPriceTagsIds", string.Join(',', selectedPriceTagsIds)));
        // The default token again means the save cannot be cancelled from here.
        return _priceTagFormatsService.SavePreferredPriceTagFormatsAsync(selectedPriceTagsIds, default);
    }
}
