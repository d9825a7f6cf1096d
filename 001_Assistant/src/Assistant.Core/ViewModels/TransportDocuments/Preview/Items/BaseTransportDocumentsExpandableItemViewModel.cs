using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using System.Threading.Tasks;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public abstract class BaseTransportDocumentsExpandableItemViewModel : ExpandableItemViewModel
    {
        protected BaseTransportDocumentsExpandableItemViewModel(ILocalizationFacade localizationFacade,
            bool isExpanded = false,
            bool isEditingAllowed = false)
            : base(localizationFacade, isExpanded)
        {
            IsEditingAllowed = isEditingAllowed;
            // CanEdit is the command's predicate, so an override in a derived class decides
            // whether EditCommand can run. IsEditingAllowed is assigned before this line, so the
            // default CanEdit already sees the real flag.
            EditCommand = new SafeAsyncCommand(OnEditAsync, CanEdit);
        }

        /// <summary>
        /// Команда на редактирование
        /// </summary>
        public ISafeAsyncCommand EditCommand { get; }

        /// <summary>
        /// Доступно ли редактирование
        /// </summary>
        public bool IsEditingAllowed { get; }

        /// <summary>
        /// Разрешена ли команда
        /// </summary>
        public virtual bool CanEdit()
        {
            return IsEditingAllowed;
        }

        /// <summary>
        /// Обработка события нажатия на команду редактирования
        /// </summary>
        public abstract Task OnEditAsync();
    }
}
