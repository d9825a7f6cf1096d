using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.PriceLabels;

namespace Assistant.Managers;

/// <summary>
/// Интерфейс для менеджера по работы с форматами ценников.
/// </summary>
public interface IPriceTagFormatsManager
{
    /// <summary>
    /// Получить список форматов ценников.
    /// </summary>
    /// <param name="companyId">Идентификатор компании.</param>
    /// <returns>Список форматов ценников.</returns>
    /// <exception cref="BusinessException">Выбрасывается при попытке вызвать метод на бэкенде, когда в API кеше не было найдено значение по ключу.</exception>
    Task<IList<PriceTagFormatEntity>> GetAllFormatsAsync(long companyId);

    /// <summary>
    /// Сохранить предпочтительные форматы.
    /// </summary>
    /// <param name="selectedPriceTagsIds">Список идентификаторов выбранных форматов ценника..</param>
    Task SavePreferredPriceTagFormatsAsync(IEnumerable<long> selectedPriceTagsIds);
}
