using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.Factories.ApplicationElements;
using Assistant.Managers.OnlineOrders;
using Assistant.ViewModel.Abstract.Documents.Filtering.Items;
using Assistant.ViewModel.OnlineOrders.Abstract;
using RENRILIO.Commands;
using RENRILIO.Dialog;

namespace Assistant.ViewModel.OnlineOrders.Preview.Refusing
{
    /// <summary>
    /// Screen for refusing part of an ordered good, with a cancel reason and a comment.
    /// </summary>
    public class CreateOnlineOrderProductRefuseViewModel : BaseOnlineOrderEditQuantityViewModel
    {
        /// <summary>
        /// Cancel type whose selection expands the comment field.
        /// </summary>
        private const long OnlineOrderCancelTypeOtherId = 90000001009L;
        private readonly IOnlineOrdersManager _onlineOrdersManager;

        private bool _isCommentExpanded;
        private bool _isProductQuantityExpanded;
        private bool _isRestBlocked;
        private string _comment;
        /// <summary>
        /// -1 means no cancel type chosen; RefuseCommand stays disabled until one is.
        /// </summary>
        private int _selectedCancelTypeIndex = -1;

        public CreateOnlineOrderProductRefuseViewModel(IOnlineOrdersManager onlineOrdersManager, IApplicationElementsFactory applicationElementsFactory, IDialog dialog) : base(
            applicationElementsFactory, dialog)
        {
            _onlineOrdersManager = onlineOrdersManager;

            // Keyed by position in the manager's list, so a chip index maps straight to its entry.
            CancelTypes = new Dictionary<int, ChipItemViewModel>();

            IsCommentExpanded = false;
            IsProductQuantityExpanded = true;
            IsRestBlocked = false;

            ToggleCommentCommand = new SafeCommand(() => { IsCommentExpanded = !IsCommentExpanded; });
            ToggleProductQuantityCommand = new SafeCommand(() => { IsProductQuantityExpanded = !IsProductQuantityExpanded; });

            RefuseCommand = new SafeAsyncCommand(ConfirmQuantityAsync, CanRefuse);
            ToggleCheckBoxCommand = new SafeAsyncCommand(ToggleCheckBoxAsync);

            ChipSelectedCommand = new SafeCommand<int>(value => { SelectedCancelTypeIndex = value; });
        }

        public ISafeCommand ToggleCommentCommand { get; }

        public ISafeCommand ToggleProductQuantityCommand { get; }

        public ISafeAsyncCommand RefuseCommand { get; }

        public ISafeAsyncCommand ToggleCheckBoxCommand { get; }

        public ISafeCommand<int> ChipSelectedCommand { get; }

        public Dictionary<int, ChipItemViewModel> CancelTypes { get; }

        public int SelectedCancelTypeIndex
        {
            get => _selectedCancelTypeIndex;
            set
            {
                SetProperty(ref _selectedCancelTypeIndex, value);

                // Throws KeyNotFoundException for an index not in CancelTypes, including -1. Runs
                // even when the value is unchanged; the comment expands for the "other" type and
                // collapses for any other.
                IsCommentExpanded = CancelTypes[_selectedCancelTypeIndex].Id == OnlineOrderCancelTypeOtherId;
                RefuseCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsCommentExpanded
        {
            get => _isCommentExpanded;
            set => SetProperty(ref _isCommentExpanded, value);
        }

        public bool IsProductQuantityExpanded
        {
            get => _isProductQuantityExpanded;
            set => SetProperty(ref _isProductQuantityExpanded, value);
        }

        /// <summary>
        /// Ordered minus entered, rounded to 8 decimal places; a null product or entered quantity
        /// gives 0. E.g. ordered 5, entered 3 gives 2.
        /// </summary>
        private double RefusedQuantity => (double)(ProductEntity?.Quantity - MutableProductViewModel.Quantity).GetValueOrDefault().Round(8);

        /// <summary>
        /// Absolute value, so entering more than ordered still shows a positive amount.
        /// </summary>
        public string RefusedStringPresentation => $"{Math.Abs(RefusedQuantity)}/{ProductEntity.UnitEntity.Name}";

        public bool IsRestBlocked
        {
            get => _isRestBlocked;
            set => SetProperty(ref _isRestBlocked, value);
        }

        public string Comment
        {
            get => _comment;
            set
            {
                SetProperty(ref _comment, value);
                RefuseCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Only stores the parameters; data is loaded in InitializeAsync.
        /// </summary>
        public override void Prepare((long orderId, OnlineOrderGoodEntity product, OnlineOrderDocumentStatus documentStatus) parameter)
        {
            OrderId = parameter.orderId;
            ProductEntity = parameter.product;
            DocumentStatus = parameter.documentStatus;
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // A null product comment becomes empty.
            Comment = ProductEntity.Comments ?? string.Empty;

            var cancelTypes = await _onlineOrdersManager.GetOnlineOrderCancelTypes();

            // Keys are list positions from 0; Dictionary.Add throws ArgumentException if a key
            // already exists.
            for (var i = 0; i < cancelTypes.Count; i++)
            {
                CancelTypes.Add(i, new ChipItemViewModel(cancelTypes[i].Name, cancelTypes[i].Id, ChipSelectedCommand, false));
            }

            // The dictionary does not notify by itself, so the change is raised once after
            // filling.
            RaisePropertyChanged(nameof(CancelTypes));

            // Preselects the saved cancel type; negative means none, and an id missing from the
            // list leaves nothing selected.
            if (ProductEntity.ProvisionCancelTypeId > -1)
            {
                var cancelType = CancelTypes.FirstOrDefault(kv => kv.Value.Id == ProductEntity.ProvisionCancelTypeId);
                if (cancelType.Value != null) SelectedCancelTypeIndex = cancelType.Key;
            }
        }

        protected override async Task<bool> ValidateQuantitiesAsync(OnlineOrderGoodEntity entity)
        {
            // Zero refused means the entered quantity covers the whole order, so saving is refused
            // with a warning.
            if (RefusedQuantity == 0)
            {
                await Dialog.ShowAsync("Увага!", "Введена кількість до забезпечення покриває кількість, яку замовлено - відмова по товару неможлива.",
                    "Ок");
                return false;
            }

            // Set first because both refused formulas subtract it.
            entity.AcceptedQuantity = MutableProductViewModel.Quantity.GetValueOrDefault();

            // With the rest blocked, refused is measured from the rest, e.g. rest 4, accepted 1
            // gives 3; a null rest leaves RefusedQuantity as it was.
            if (IsRestBlocked)
            {
                if (entity.Rest != null)
                {
                    entity.RefusedQuantity = entity.Rest.Value - entity.AcceptedQuantity;
                }
            }
            else
            {
                entity.RefusedQuantity = entity.Quantity - entity.AcceptedQuantity;
            }

            entity.Comments = Comment;
            // Requires a selected index; -1 would throw here.
            entity.ProvisionCancelTypeId = CancelTypes[SelectedCancelTypeIndex].Id;

            return true;
        }

        protected override async Task OnQuantityChangedAsync(CartItemQuantityChangedEventArgs arg)
        {
            await base.OnQuantityChangedAsync(arg);
            // The refused text depends on the entered quantity, so it is refreshed after the base
            // handler.
            await RaisePropertyChanged(nameof(RefusedStringPresentation));
        }

        protected override async Task CloseAsync()
        {
            var needCloseWithoutQuestion = true;

            // Asks only when refuses are editable and quantities differ from the saved ones;
            // otherwise closes at once. Choosing to stay keeps the screen open.
            if ((MutableProductViewModel.Quantity != ProductEntity.AcceptedQuantity || RefusedQuantity != (double)ProductEntity.RefusedQuantity) && IsRefusesEditable)
            {
                needCloseWithoutQuestion = await Dialog.ShowYesNoAsync("Увага!", "При поверненні назад всі ваші зміни буде скасовано",
                    "Закрити", "Залишитись");
            }
            else
            {
                await NavigationManager.CloseAsync(this, false);
                return;
            }

            if (needCloseWithoutQuestion) await NavigationManager.CloseAsync(this, false);
        }

        private bool CanRefuse()
        {
            return SelectedCancelTypeIndex > -1;
        }

        private Task ToggleCheckBoxAsync()
        {
            // Switches the refused calculation between the rest and the ordered quantity.
            IsRestBlocked = !IsRestBlocked;

            return Task.CompletedTask;
        }
    }
}
