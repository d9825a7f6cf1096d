/*
 * Carousel of child view models with a remove-all command that acts on the child on the current
 * page. The subclass decides whether remove-all is visible, and that visibility is re-raised on
 * every page change.
 */
using RENRILIO.Commands;
using Assistant.ViewModel.Enums;

namespace Assistant.ViewModel.Abstract
{
    public abstract class RemovableItemsCarouselViewModel : CarouselViewModel<ChildViewModel>
    {
        public RemovableItemsCarouselViewModel()
        {
            RemoveAllItemsCommand = new SafeAsyncCommand(RemoveItemsAsync);
        }

        public override int PageIndex
        {
            get => base.PageIndex;
            set
            {
                base.PageIndex = value;
                // Visibility can depend on which child is showing, so it is re-raised after each
                // page change.
                RaisePropertyChanged(nameof(IsRemoveAllVisible));
            }
        }

        public ISafeAsyncCommand RemoveAllItemsCommand { get; }

        public bool IsRemoveAllVisible => GetIsRemoveAllVisible();

        protected abstract bool GetIsRemoveAllVisible();

        private async Task RemoveItemsAsync()
        {
            // If the current child does not implement the remove-all interface, the command does
            // nothing.
            if (ChildViewModels[PageIndex] is IRemoveAllItemsViewModel currentViewModel)
            {
                await currentViewModel.DeleteAllItemsAsync();
            }
        }
    }
}
