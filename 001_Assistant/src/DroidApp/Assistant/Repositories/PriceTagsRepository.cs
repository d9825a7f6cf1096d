using Assistant.BackgroundWorkers;
using Assistant.BackgroundWorkers.Documents;
using Assistant.BackgroundWorkers.LocalStorage;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Database;
using Assistant.Database.Abstractions.LocalStorage;
using Assistant.Documents.Search.Api;
using Assistant.Documents.Search.Sorting;
using Assistant.Utils;
using Common.Extensions;
using ExpressionToODataLibrary;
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
