using Assistant.Collections;
using Assistant.Data.Entities.Documents.PriceLabels;
using MvvmCross.ViewModels;

namespace Assistant.Repositories;

/// <summary>
/// Formats are paginated for UI paging, and default formats are a plain safe collection.
/// </summary>
public interface IPriceTagFormatsRepository
{
    /// <summary>
    /// Public list of Price Tag Formats (binds to DataContext on UI).
    /// </summary>
    PaginatedExtendedObservableCollection<PriceTagFormatEntity> PriceTagFormats { get; }

    /// <summary>
    /// Public list of Default Price Tag Formats (binds to DataContext on UI).
    /// </summary>
    SafeObservableCollection<PriceTagDefaultFormatEntity> DefaultPriceTagFormats { get; }
}
