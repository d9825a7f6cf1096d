/*
 * Localizable list item that carries a single date, fixed at construction and exposed read-only
 * through Date.
 */
using System;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel;

public class DateTitleItemViewModel : MvxLocalizableItemViewModel
{
    public DateTitleItemViewModel(ILocalizationFacade localizationFacade, DateTimeOffset date) : base(localizationFacade)
    {
        Date = date;
    }

    public DateTimeOffset Date { get; }
}
