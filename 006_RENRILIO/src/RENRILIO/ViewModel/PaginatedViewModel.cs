using RENRILIO.Commands;
using RENRILIO.Collections;
using System.Threading.Tasks;
using RENRILIO.Data.Entities;

namespace RENRILIO.ViewModel
{
    /// <summary>
    /// The view model that displays a list of paginated data.
    /// </summary>
    /// <typeparam name="TItemViewModel">The type of item view model.</typeparam>
    public abstract class PaginatedViewModel<TItemViewModel> : PageViewModel
        where TItemViewModel : MvxItemViewModel
    {
        /// <summary>
        /// Fetch next page data from nearest source.
        /// </summary>
        protected abstract Task<PaginatedDataEntity<TItemViewModel>> FetchDataAsync(int pageIndexToLoad = 0);
        
        /// <summary>
        /// Current page index.
        /// </summary>
        protected int CurrentPageIndex { get; private set; }

        /// <summary>
        /// Command executed for paging.
        /// </summary>
        public ISafeAsyncCommand LoadNextPageCommand { get; }

        /// <summary>
        /// Is there next data page.
        /// </summary>
        public bool HasNextPage { get; private set; }

        /// <summary>
        /// The collection of paginated data view models.
        /// </summary>
        public ExtendedObservableCollection<TItemViewModel> PaginatedItemsCollection { get; }

        protected PaginatedViewModel()
        {
            // The next page can load only while online and while the last fetched page reported a
            // following page.
            LoadNextPageCommand = new SafeAsyncCommand(LoadNextPageAsync, CanLoadNextPage);
            PaginatedItemsCollection = new ExtendedObservableCollection<TItemViewModel>();
        }

        private bool CanLoadNextPage()
        {
            return IsInternetConnected && HasNextPage;
        }

        /// <summary>
        /// Load first page data
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // The first load fetches page 0 and replaces the list, so refresh and reload reset
            // paging to the start.
            PaginatedDataEntity<TItemViewModel> paginatedData = await FetchDataAsync();

            PaginatedItemsCollection.ReplaceWith(paginatedData.Items);
            HasNextPage = paginatedData.HasNextPage;
            CurrentPageIndex = paginatedData.PageIndex;
        }

        /// <summary>
        /// Fetch next data page.
        /// </summary>
        private async Task LoadNextPageAsync()
        {
            // Requests the page after the current one, e.g. page 1 after page 0. The items are
            // appended, and CurrentPageIndex takes the index the source returns.
            int currentPageIndex = CurrentPageIndex + 1;
            PaginatedDataEntity<TItemViewModel> paginatedData = await FetchDataAsync(currentPageIndex);

            PaginatedItemsCollection.AddRange(paginatedData.Items);
            HasNextPage = paginatedData.HasNextPage;
            CurrentPageIndex = paginatedData.PageIndex;
        }
    }
}
