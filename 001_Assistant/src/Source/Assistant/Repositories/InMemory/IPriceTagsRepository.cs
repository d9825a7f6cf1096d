using Assistant.Collections;
using Assistant.Data.Entities.Documents.PriceLabels;
using MvvmCross.ViewModels;
using System.ComponentModel;

namespace Assistant.Repositories;

/// <summary>
/// Price tag entities wrapper. Container to store entities for a shorter period of time.
/// Time limit refers to actuality of stored data that can be consumed from server
/// </summary>
public interface IPriceTagsRepository : IMvxNotifyPropertyChanged
{
    /// <summary>
    /// Public list of MutablePriceTags (puts it into DataContext).
    /// </summary>
    SafeObservableCollection<MutablePriceTagEntity> MutablePriceTagsInDraft { get; }
}
