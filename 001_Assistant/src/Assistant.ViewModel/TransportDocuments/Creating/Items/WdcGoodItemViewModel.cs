/*
 * Groups the WDC records of one good into a single item: title and article come from the first
 * record, and each record becomes a WdcGoodPropertyItemViewModel. Every property item gets
 * UpdateWithStatusAction, which first runs the owner's total update and then re-raises
 * HasEmptyWdcs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Extensions;
using Assistant.Resources;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.TransportDocuments.Creating.Items;

public class WdcGoodItemViewModel : MvxLocalizableItemViewModel
{
    private readonly IEnumerable<ServicesWdcEntity> _entities;
    private readonly Action _updateTotalAction;

    public WdcGoodItemViewModel(
        IEnumerable<ServicesWdcEntity> entites,
        Action updateTotalAction,
        string imagePath,
        ILocalizationFacade localizationFacade)
        : base(localizationFacade)
    {
        _entities = entites;
        _updateTotalAction = updateTotalAction;

        Image = imagePath;

        var properties = _entities
            .Select(entity => new WdcGoodPropertyItemViewModel(entity, UpdateWithStatusAction, localizationFacade));
        Properties = new SafeObservableCollection<WdcGoodPropertyItemViewModel>(properties);
    }

    /// <summary>
    /// First throws on an empty sequence, so the item needs at least one record.
    /// </summary>
    public string Title => _entities.First().GoodName;

    public string Articul => _entities.First().Articul;

    public string Image { get; }

    public string ConsistsOfPartsString => string.Format(Strings.WdcPartsCountTitle, Properties.Count);

    /// <summary>
    /// Recomputed on each read; true when any record reports empty WDC properties.
    /// </summary>
    public bool HasEmptyWdcs => Properties.Any(wdc => wdc.Entity.GetHasEmptyWdcProperties());

    public SafeObservableCollection<WdcGoodPropertyItemViewModel> Properties { get; }

    private void UpdateWithStatusAction()
    {
        _updateTotalAction();

        RaisePropertyChanged(nameof(HasEmptyWdcs));
    }
}
