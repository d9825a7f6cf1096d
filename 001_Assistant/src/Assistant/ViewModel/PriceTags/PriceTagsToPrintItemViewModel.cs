/*
 * A product row on the print list that exposes the price tag's selected formats, their count and
 * whether none are chosen. It re-raises those three properties whenever the entity signals
 * PriceTagPropertiesChanged.
 */
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.ViewModel.Abstract;
using RENRILIO.Localization.Facades;
using MvvmCross.WeakSubscription;

namespace Assistant.ViewModel.PriceTags;

public class PriceTagsToPrintItemViewModel : ProductItemBaseViewModel<MutablePriceTagEntity>
{
    public PriceTagsToPrintItemViewModel(ILocalizationFacade localizationFacade, MutablePriceTagEntity mutablePriceTagEntity) : base(localizationFacade, mutablePriceTagEntity)
    {
        // A weak subscription keeps the entity's event from holding this row alive after the list
        // drops it.
        Entity.WeakSubscribe(nameof(MutablePriceTagEntity.PriceTagPropertiesChanged), OnPriceTagPropertiesChanged);
    }

    public IList<MutablePriceTagFormatEntity> SelectedFormats => Entity.SelectedFormats;

    public int SelectedFormatsCount => Entity.SelectedFormats.Count;

    public bool IsSelectedFormatsNotSet => Entity.SelectedFormats.Count == 0;

    /// <summary>
    /// All three properties read Entity.SelectedFormats, so one change notification must refresh
    /// them together.
    /// </summary>
    private void OnPriceTagPropertiesChanged(object sender, System.EventArgs e)
    {
        RaisePropertyChanged(nameof(SelectedFormats));
        RaisePropertyChanged(nameof(SelectedFormatsCount));
        RaisePropertyChanged(nameof(IsSelectedFormatsNotSet));
    }
}
