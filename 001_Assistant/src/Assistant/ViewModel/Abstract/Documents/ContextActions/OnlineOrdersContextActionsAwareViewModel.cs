/*
 * Drives the context menu of online order requests and the state changes it starts.
 * CreateContextMenu turns the document's quick actions into menu items, each enabled or disabled
 * by GetCanExecuteContextAction, and raises them through OpenContextMenuInteraction. A chosen item
 * reaches RequestDocumentStateAsync through OnMenuItemSelectedAsync and
 * ExecuteChangeDocumentStatusAsync. RequestDocumentStateAsync reads a saved comment from
 * Preferences under the document id, asks for confirmation where the action needs it, and calls
 * the orders manager. After a successful call it removes that saved comment and hands the new
 * state to the post-change callback. Employee assignment goes through a colleague picker and a
 * confirmation dialog in AssignEmployeeAsync.
 */
using System.Text;
using Assistant.Data.Dtos.Documents.Online.Details;
using MvvmCross.ViewModels;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.User;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.EventArgs;
using Assistant.EventArgs.Filtering;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.Managers;
using Assistant.Managers.OnlineOrders;
using Assistant.Mappers.OnlineOrders;
using Assistant.Providers.Dialog;
using Assistant.Resources;
using Assistant.ViewModel.Dialog.OnlineOrders;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.OnlineOrders.Filtering;
using RENRILIO.Dialog;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.IoC.Abstract;
using RENRILIO.MVVM.Navigation.Managers;
using Microsoft.Maui.Storage;

namespace Assistant.ViewModel.Abstract.Documents.ContextActions;

/// <summary>
/// Реализует логику работы с контекстным меню сдачи заявок.
/// </summary>
public class OnlineOrdersContextActionsAwareViewModel<TInterfaceEntity> : ContextActionsAwareViewModel<OnlineOrderItemEntity, TInterfaceEntity, OnlineOrderRequestQuickActions>
    where TInterfaceEntity : class, IOnlineOrderItem
{
    #region Поля

    /// <summary>
    /// Провайдер диалогов приложения.
    /// </summary>
    private readonly IAssistantDialogProvider _dialogProvider;

    /// <summary>
    /// Контекст пользователя.
    /// </summary>
    private readonly IUserContext _userContext;

    /// <summary>
    /// Менеджер работы с онлайн заявками.
    /// </summary>
    private readonly IOnlineOrdersManager _onlineOrdersManager;

    /// <summary>
    /// Действие при смене статуса документа.
    /// </summary>
    private readonly Func<DocumentStateEntity<OnlineOrderRequestQuickActions>, TInterfaceEntity, int, Task> _documentStateChangePostFunc;

    /// <summary>
    /// Callback, выполняемый при запросе комментария.
    /// </summary>
    private readonly Func<string, bool, Task<string>> _onCommentRequiredFunc;

    /// <summary>
    /// Действие кнопки заявки слева.
    /// </summary>
    private readonly OnlineOrderRequestQuickActions _primaryAction;

    /// <summary>
    /// Действие кнопки заявки справа.
    /// </summary>
    private readonly OnlineOrderRequestQuickActions _secondaryAction;

    /// <summary>
    /// Состояние - доступно ли ВК кнопка слева.
    /// </summary>
    private bool _canExecutePrimaryCommand;

    /// <summary>
    /// Состояние - доступно ли ВК кнопка справа.
    /// </summary>
    private bool _canExecuteSecondaryCommand;

    #endregion

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="dialog">Диалог приложения.</param>
    /// <param name="dialogProvider">Провайдер диалогов приложения.</param>
    /// <param name="userContext">Контекст пользователя.</param>
    /// <param name="onlineOrdersManager">Менеджер работы с онлайн заявками.</param>
    /// <param name="documentsSyncFacade">Посредник синхронизации документов "Заявки Online".</param>
    /// <param name="documentStateChangePostFunc">Действие при смене статуса документа.</param>
    /// <param name="selectItemFunc">Callback выбора элемента списка.</param>
    /// <param name="getEntityFunc">Callback получения по индексу документа.</param>
    /// <param name="getIndexFunc">Callback получения индекса документа.</param>
    /// <param name="onCommentRequiredFunc">Callback, выполняемый при запросе комментария.</param>
    public OnlineOrdersContextActionsAwareViewModel(
        IDialog dialog,
        IAssistantDialogProvider dialogProvider,
        IUserContext userContext,
        IOnlineOrdersManager onlineOrdersManager,
        IOnlineOrderDocumentsSyncFacade documentsSyncFacade,
        Func<DocumentStateEntity<OnlineOrderRequestQuickActions>, TInterfaceEntity, int, Task> documentStateChangePostFunc,
        Func<TInterfaceEntity, Task> selectItemFunc,
        Func<int, TInterfaceEntity> getEntityFunc,
        Func<TInterfaceEntity, int> getIndexFunc,
        Func<string, bool, Task<string>> onCommentRequiredFunc) : base(
            dialog,
            documentsSyncFacade,
            documentStateChangePostFunc,
            selectItemFunc,
            getEntityFunc,
            getIndexFunc)
    {
        // Besides going to the base, the post-change callback is kept here so
        // RequestDocumentStateAsync can call it with each new state. The comment callback is used
        // only by the TurnToWork branch.
        _dialogProvider = dialogProvider;
        _userContext = userContext;
        _onlineOrdersManager = onlineOrdersManager;
        _documentStateChangePostFunc = documentStateChangePostFunc;
        _onCommentRequiredFunc = onCommentRequiredFunc;
    }

    #region Свойства

    /// <summary>
    /// If this interaction is never set, CreateContextMenu builds its items but raises nothing,
    /// because the raise goes through ?. .
    /// </summary>
    public override MvxInteraction<OpenDocumentsContextMenuInteractionArgs<TInterfaceEntity, OnlineOrderRequestQuickActions>> OpenContextMenuInteraction { get; protected set; }

    #endregion

    /// <summary>
    /// Создать и передать контекстное меню.
    /// </summary>
    /// <param name="documentItemEntity">Документ.</param>
    public override void CreateContextMenu(TInterfaceEntity documentItemEntity)
    {
        // A null entity casts to null, so the ?. chain below yields null items and no menu opens.
        // A non-null entity that does not implement this interface throws here.
        var onlineOrderItemEntity = (IDocumentItemEntity<OnlineOrderRequestQuickActions>)documentItemEntity;

        // Quick actions keep their order, and each becomes one item. The item's enabled flag is
        // computed from the same entity by GetCanExecuteContextAction.
        var items = onlineOrderItemEntity?
            .DocumentState
            .QuickActions
            .Select(quickAction => new ContextActionItemViewModel<TInterfaceEntity, OnlineOrderRequestQuickActions>(
                documentItemEntity,
                quickAction.ActionType,
                GetCanExecuteContextAction(documentItemEntity, quickAction.ActionType)))
            .ToList();

        // The menu is raised only when the document has at least one quick action.
        if (items is not null && items.IsNotEmpty())
        {
            // The entity's list index from GetIndexFunc is sent along with the items.
            var eventArgs = new OpenDocumentsContextMenuInteractionArgs<TInterfaceEntity, OnlineOrderRequestQuickActions>(
                GetIndexFunc(documentItemEntity),
                items);

            OpenContextMenuInteraction?.Raise(eventArgs);
        }
    }

    /// <summary>
    /// Получить запрошенный документ у Бэка.
    /// </summary>
    /// <param name="documentItemEntity">Документ.</param>
    /// <param name="type">Запрашиваемый тип обработки.</param>
    /// <returns>Состояние запрошенного документа.</returns>
    public override async Task<DocumentStateEntity<OnlineOrderRequestQuickActions>> RequestDocumentStateAsync(
        TInterfaceEntity documentItemEntity,
        OnlineOrderRequestQuickActions type)
    {
        // Every branch that calls the manager needs the employee id, so a user without an employee
        // fails here before any dialog. This includes the None action.
        var currentUser = await _userContext.GetCurrentUserAsync(false);

        if (currentUser.EmployeeEntity is null)
        {
            throw new ShouldNotBeNullException(nameof(currentUser.EmployeeEntity));
        }

        OnlineOrderDetailsEntity? documentState = null;

        // The comment is saved in Preferences under the document id as text. When nothing was
        // saved, the default is passed instead, and most successful branches remove the key
        // afterwards.
        var comment = Preferences.Get(documentItemEntity.Id.ToString(), string.Empty);

        switch (type)
        {
            case OnlineOrderRequestQuickActions.TakeTask:
                documentState = await _onlineOrdersManager.GetToWorkAsync(documentItemEntity.Id, currentUser.EmployeeEntity.Id, comment);
                break;
            case OnlineOrderRequestQuickActions.TurnToWork:
            {
                // The labels go in as No, then Yes, and the cancellation goes ahead only when the
                // dialog returns false.
                if (await _dialogProvider.ShowYesNoAsync(
                        Strings.OnlineOrderCancelProcessing,
                        Strings.OnlineOrderCancelProcessingDialog,
                        Strings.AppNoPascalCase,
                        Strings.AppYesPascalCase) is false)
                {
                    var originalComment = comment;

                    // The comment callback gets the saved comment and true. Processing is
                    // cancelled only when the returned comment is non-empty and differs from the
                    // saved one. For example, if "abc" is saved and "abc" comes back, the branch
                    // breaks with no server call and the method returns null.
                    comment = await _onCommentRequiredFunc(comment, true);

                    if (string.IsNullOrEmpty(comment) || originalComment.Equals(comment, StringComparison.Ordinal))
                    {
                        break;
                    }

                    documentState = await _onlineOrdersManager.CancelProcessingAsync(
                        documentItemEntity.Id,
                        currentUser.EmployeeEntity.Id,
                        comment);

                    // The key removed is the id of the returned document, not the id of the
                    // request entity.
                    Preferences.Remove(documentState.Id.ToString());
                }

                break;
            }
            case OnlineOrderRequestQuickActions.CancelProcessing:
            {
                // Item1 is the user's confirmation, and Item2 is passed on as clearGoodsSelection.
                var result = await _dialogProvider.ShowAssistantDialogAsync<ConfirmOrderProcessingCancellationDialogViewModel, bool>();

                if (result.Item1)
                {
                    documentState = await _onlineOrdersManager.CancelProcessingAsync(
                        documentItemEntity.Id,
                        currentUser.EmployeeEntity.Id,
                        comment,
                        clearGoodsSelection: result.Item2);

                    Preferences.Remove(documentState.Id.ToString());
                }

                break;
            }

            case OnlineOrderRequestQuickActions.AssignEmployee:
            case OnlineOrderRequestQuickActions.ChangeEmployee:
                // Both assignment actions share one path. AssignEmployeeAsync returns null when
                // the user declines at any step, so the saved comment is kept in that case.
                documentState = await AssignEmployeeAsync(documentItemEntity, comment);

                if (documentState is not null)
                {
                    Preferences.Remove(documentState.Id.ToString());
                }

                break;

            case OnlineOrderRequestQuickActions.Complete:
                documentState = await _onlineOrdersManager.CompleteProcessingAsync(
                    documentItemEntity.Id,
                    currentUser.EmployeeEntity.Id,
                    comment);

                Preferences.Remove(documentState.Id.ToString());
                break;

            case OnlineOrderRequestQuickActions.CompleteNotPassed:
                // Only a details item supplies virtual store rows. A list entity sends null.
                List<VStorePlacementGoodDto>? vStoreItems = null;

                if (documentItemEntity is IOnlineOrderDetailsItem orderItemEntity)
                {
                    vStoreItems = orderItemEntity.MapToVStoresDto();

                    // Store quantities are checked only when mapping produced rows. On a mismatch,
                    // the dialog lists the goods and the branch breaks without calling the server.
                    if (vStoreItems.IsNotEmpty())
                    {
                        (bool success, string invalidsLineNumbers) = ValidateVirtualStoresQuantity(orderItemEntity);
                        if (!success)
                        {
                            await Dialog.ShowAsync(string.Empty, invalidsLineNumbers, "Ок");

                            break;
                        }
                    }
                }

                documentState = await _onlineOrdersManager.CompleteNotPassedProcessingAsync(
                    documentItemEntity.Id,
                    currentUser.EmployeeEntity.Id,
                    comment,
                    vStoreItems);

                Preferences.Remove(documentState.Id.ToString());
                break;
            case OnlineOrderRequestQuickActions.None:
                // None does not change state. It selects the item, and the method returns null.
                await SelectItemFunc(documentItemEntity);
                documentState = null;
                break;
            default:
                documentState = null;
                break;
        }

        // Null here means the user cancelled or declined, validation failed, the action was None,
        // or the action was unhandled. In all these cases the callback is skipped.
        if (documentState is not null)
        {
            // The returned details are passed as the updated entity only when they also implement
            // TInterfaceEntity. Otherwise default is passed, and the index argument is always 0.
            if (documentState is TInterfaceEntity updatedEntity)
            {
                await _documentStateChangePostFunc(documentState.DocumentState, updatedEntity, 0);
            }
            else
            {
                await _documentStateChangePostFunc(documentState.DocumentState, default, 0);
            }

            return documentState.DocumentState;
        }

        return null;
    }

    /// <summary>
    /// Выполнить операцию смены состояния документа.
    /// </summary>
    /// <param name="documentItemEntity">Документ.</param>
    /// <param name="type">Запрашиваемый тип обработки.</param>
    public override async Task ExecuteChangeDocumentStatusAsync(
        TInterfaceEntity documentItemEntity,
        OnlineOrderRequestQuickActions type)
    {
        // The returned state is discarded. Only access-denied and status-change failures are
        // handled here, and any other exception propagates to the caller.
        try
        {
            await RequestDocumentStateAsync(documentItemEntity, type);
        }
        catch (UserAccessDeniedException userAccessDeniedException)
        {
            // The navigation manager is resolved from the container at the moment the exception is
            // handled.
            await userAccessDeniedException.HandleAndNavigateAsync(
                BaseCompositionRoot.Container.Resolve<INavigationManager>());
        }
        catch (DocumentFailedToChangeStatusException ex)
        {
            await Dialog.ShowAsync(Strings.ErrorTitle, ex.Message, "Ок");
        }
    }

    /// <summary>
    /// Выбор действия в контекстном меню.
    /// </summary>
    /// <param name="args">Аргументы выбора из контекстного меню.</param>
    public override async Task OnMenuItemSelectedAsync(
        EventArgs.ContextMenuItemSelectedArgs<TInterfaceEntity, OnlineOrderRequestQuickActions> args)
    {
        // The entity and action type from the selected item are forwarded unchanged.
        await ExecuteChangeDocumentStatusAsync(args.Entity, args.Type);
    }

    /// <summary>
    /// Определить доступность действия в контекстном меню.
    /// </summary>
    /// <param name="entity">Онлайн-документ.</param>
    /// <param name="action">Действие в контекстном меню.</param>
    public static bool GetCanExecuteContextAction(
        IOnlineOrderItem entity,
        OnlineOrderRequestQuickActions action)
    {
        // The entity may be a details item, a list entity, or neither. Each flag below is read
        // from whichever of these is available.
        var onlineOrderDetailsItemEntity = entity as IOnlineOrderDetailsItem;

        var onlineOrderItemEntity = entity as OnlineOrderItemEntity;

        switch (action)
        {
            case OnlineOrderRequestQuickActions.Complete:
            case OnlineOrderRequestQuickActions.CompleteNotPassed:
            {
                // This flag means the order has goods: a details item has at least one item, or a
                // list entity has a non-zero SkuTotalCount. For an entity of neither kind, it is
                // false.
                var skuItems = onlineOrderDetailsItemEntity is not null
                    ? onlineOrderDetailsItemEntity.Items.IsNotEmpty()
                    : onlineOrderItemEntity is not null && onlineOrderItemEntity.SkuTotalCount != 0;

                // Despite its name, this flag is true when goods are still pending. For a details
                // item, that means any item has ProductStatus None. For a list entity, it means
                // SkuTotalCount differs from SkuSelectedCount. With a total of 5 and 3 selected it
                // is true, which disables completion while the order is InProgress.
                var anySkuItems = onlineOrderDetailsItemEntity is not null
                    ? onlineOrderDetailsItemEntity.Items.Any(item => item.ProductStatus == OnlineOrderProductItemStatus.None)
                    : onlineOrderItemEntity is not null && onlineOrderItemEntity.SkuTotalCount != onlineOrderItemEntity?.SkuSelectedCount;

                // InProgress needs goods with none pending, CompletedNotPassed needs only goods,
                // and every other status disables both completion actions.
                return entity.Status switch
                {
                    OnlineOrderDocumentStatus.InProgress => skuItems && anySkuItems is false,
                    OnlineOrderDocumentStatus.CompletedNotPassed => skuItems,
                    _ => false
                };
            }
            case OnlineOrderRequestQuickActions.CancelProcessing:
                // When IsCvz is set on an entity that is not a details item, cancellation is
                // disabled without checking its actions.
                if (entity.IsCvz && onlineOrderDetailsItemEntity is null)
                {
                    return false;
                }

                // This reads the secondary action of a details item, or else the second quick
                // action of a list entity. For example, a list entity whose only quick action is
                // TakeTask resolves to None, and cancellation is disabled.
                var primaryAction = onlineOrderDetailsItemEntity?.SecondaryAction
                                    ?? (entity as OnlineOrderItemEntity)?.DocumentState.QuickActions.ElementAtOrDefault(1)?.ActionType
                                    ?? OnlineOrderRequestQuickActions.None;
                return primaryAction != OnlineOrderRequestQuickActions.None;
        }

        // Every action other than the three above is always enabled.
        return true;
    }

    /// <summary>
    /// Выполнить проверку на наличие нераспределенных товаров по виртуальным складам.
    /// </summary>
    /// <param name="orderDetailsItem">Заказ.</param>
    private static (bool, string) ValidateVirtualStoresQuantity(IOnlineOrderDetailsItem orderDetailsItem)
    {
        // Goods without virtual stores are skipped. For the others, the sum of store quantities
        // must equal AcceptedQuantity cast to double. On the first mismatch the formatted header
        // is added once, and then each mismatched good's name goes on its own line. For example,
        // an accepted quantity of 4 with stores holding 1 and 2 sums to 3, so that good is listed.
        // When nothing mismatches, the text is empty and success is true.
        var validateIsSuccess = true;
        var stringBuilder = new StringBuilder();

        foreach (var good in orderDetailsItem.Items)
        {
            if (good.VirtualStores.IsEmpty())
            {
                continue;
            }

            var assignedQuantity = good.VirtualStores.Select(store => store.Quantity).Sum();

            if ((double)good.AcceptedQuantity != assignedQuantity)
            {
                if (validateIsSuccess)
                {
                    stringBuilder.Append(string.Format(Strings.OnlineOrdersVirtualStoresNotFIlledMessage, System.Environment.NewLine));

                    validateIsSuccess = false;
                }

                stringBuilder.AppendLine($"{System.Environment.NewLine} * {good.Name}");
            }
        }

        return (validateIsSuccess, stringBuilder.ToString());
    }

    /// <summary>
    /// Выполнить назначение Сотрудника в заявлении.
    /// </summary>
    /// <param name="onlineOrderItem">Заявка.</param>
    /// <param name="comment">Комментарий к сдаче заявки.</param>
    private async Task<OnlineOrderDetailsEntity?> AssignEmployeeAsync(
        TInterfaceEntity onlineOrderItem,
        string comment)
    {
        // The order may arrive as a details entity or as a list entity. The person who accepted it
        // is read from whichever one applies.
        var onlineOrderDetailsItem = onlineOrderItem as OnlineOrderDetailsEntity;

        var onlineOrderItemEntity = onlineOrderItem as OnlineOrderItemEntity;

        var acceptedPersonFullName = onlineOrderDetailsItem is not null
            ? onlineOrderDetailsItem.AcceptedPerson?.FullName
            : onlineOrderItemEntity?.AcceptedPerson?.FullName;

        // Only orders whose status is not New raise the warning. It names the current acceptor, or
        // the no-person placeholder when there is none, and declining returns null before the
        // picker opens.
        if (onlineOrderItem.Status != OnlineOrderDocumentStatus.New && await Dialog.ShowYesNoAsync(
                Strings.AppPayAttention,
                string.Format(Strings.OnlineOrdersAlreadyInWorkDialog, acceptedPersonFullName ?? $"[{Strings.OnlineOrdersNoPerson}]"),
                Strings.AppYesPascalCase,
                Strings.AppNoPascalCase) is false)
        {
            return null;
        }

        // The colleague picker is opened with a URL segment taken from the orders manager.
        var colleagueSelectArgs = new SelectColleagueEventArgs(await _onlineOrdersManager.GetAssignedEmployeesListUrlSegmentAsync());

        // A null navigation result means no colleague was chosen, and the method then returns
        // null.
        var navigationResult = await BaseCompositionRoot.Container
            .Resolve<INavigationManager>()
            .NavigateAsync<SelectColleagueViewModel, SelectColleagueEventArgs, (EmployeeEntity Employee, bool isOnlySkipped)?>(colleagueSelectArgs);

        if (navigationResult is not null)
        {
            var employeeEntity = navigationResult.Value.Employee;

            await Task.Delay(750);

            // isOnlySkipped decides which of the two message texts names the chosen employee.
            var proceedAssignmentDialogMessage = navigationResult.Value.isOnlySkipped
                ? string.Format(Strings.OnlineOrdersProceedAssinmentDialog, employeeEntity.FullName)
                : string.Format(Strings.OnlineOrdersAssignMissingWorkerDialog, employeeEntity.FullName);

            // As in GetCanExecuteContextAction, this checks whether the order has goods, using the
            // item list or SkuTotalCount.
            var hasSkuSelectedCount = onlineOrderDetailsItem is not null
                ? onlineOrderDetailsItem.Items.IsNotEmpty()
                : onlineOrderItemEntity is not null && onlineOrderItemEntity.SkuTotalCount != 0;

            // For a details item, this is true when any item has a status other than None. For a
            // list entity, it is true only when every SKU is selected, so a total of 3 with 3
            // selected qualifies and 3 with 2 does not.
            var anySkuSelected = onlineOrderDetailsItem is not null
                ? onlineOrderDetailsItem.Items.Any(item => item.ProductStatus != OnlineOrderProductItemStatus.None)
                : onlineOrderItemEntity is not null && onlineOrderItemEntity.SkuTotalCount == onlineOrderItemEntity.SkuSelectedCount;

            var isCleanGoods = false;
            bool confirmAssignment;

            // When goods exist and some are selected, a toggle dialog also returns whether to
            // clean the goods. Otherwise a plain Yes/No dialog is shown and isCleanGoods stays
            // false.
            if (hasSkuSelectedCount && anySkuSelected)
            {
                (confirmAssignment, isCleanGoods) = await _dialogProvider.ShowYesNoToggleAsync(
                    Strings.AppPayAttention,
                    proceedAssignmentDialogMessage,
                    Strings.OnlineOrderCleanGoods);
            }
            else
            {
                confirmAssignment = await _dialogProvider.ShowYesNoAsync(
                    Strings.AppPayAttention,
                    proceedAssignmentDialogMessage,
                    Strings.AppYesPascalCase,
                    Strings.AppNoPascalCase);
            }

            if (confirmAssignment is false)
            {
                return null;
            }

            // The order is taken into work for the chosen colleague's id, not the current user's.
            // This differs from TakeTask, which uses the current user's id.
            var assignEmployeeDocument = await _onlineOrdersManager.GetToWorkAsync(
                onlineOrderItem.Id,
                employeeEntity.Id,
                comment,
                isCleanGoods);

            return assignEmployeeDocument;
        }

        return null;
    }
}
