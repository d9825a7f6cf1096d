/*
 * Keeps one in-memory collection of draft price tags. It is created once in the constructor behind
 * a get-only property, so consumers change its contents rather than swap the collection.
 */
using Assistant.Collections;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Database;
using Assistant.Utils;
using MvvmCross.ViewModels;

namespace Assistant.Repositories
{
    public class PriceTagsRepository : MvxNotifyPropertyChanged, IPriceTagsRepository
    {
        public PriceTagsRepository()
        {
            MutablePriceTagsInDraft = new SafeObservableCollection<MutablePriceTagEntity>();
        }
        
        public SafeObservableCollection<MutablePriceTagEntity> MutablePriceTagsInDraft { get; }
    }
}
