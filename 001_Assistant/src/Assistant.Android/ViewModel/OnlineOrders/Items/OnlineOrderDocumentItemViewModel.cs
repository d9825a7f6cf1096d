/*
 * Builds the list row for one online order. The badge collection is filled once in the constructor
 * from the entity's flags, store name, payment status and delivery type. Display texts such as
 * name, client number, department, store, processed counts and responsible person are derived from
 * the entity on each read. The category passed in decides whose name Subtitle shows: the Cvz
 * categories show the Cvz assignee, and all others depend on DocumentStatus. Language changes
 * re-raise the status so bound views refresh.
 */
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Services.QuickAction;
using Assistant.Data.Enums;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.OnlineOrders.Items;

public class OnlineOrderDocumentItemViewModel : GenericDocumentItemBaseViewModel<OnlineOrderItemEntity,
    OnlineOrderRequestQuickActions>, ISelectableItemViewModel
{
    private bool _isSelected;
    private OnlineOrderDocumentStatus _documentStatus;
    private readonly OnlineOrderCategory _onlineOrderCategory;

    public OnlineOrderDocumentItemViewModel(OnlineOrderItemEntity documentItemEntity,
        ISafeCommand<OnlineOrderItemEntity> createContextMenuCommand,
        Func<OnlineOrderItemEntity, OnlineOrderRequestQuickActions, Task> contextActionCommandHandler,
        ILocalizationFacade localizationFacade, OnlineOrderCategory onlineOrderCategory) : base(documentItemEntity,
        createContextMenuCommand,
        localizationFacade, documentItemEntity.Id, documentItemEntity.Name)
    {
        // Kept only to choose the responsible person in GetResponsiblePerson.
        _onlineOrderCategory = onlineOrderCategory;
        ProcessDocument = new OnlineOrderProcessDocumentViewModel<OnlineOrderItemEntity>(documentItemEntity,
            contextActionCommandHandler);

        // A null comment flag counts as false.
        HasComment1C = documentItemEntity.Comment1C.GetValueOrDefault();

        Badges = new SafeObservableCollection<BadgeItemViewModel>();
        if (Entity.Outstanded)
            Badges.Add(new BadgeItemViewModel(Data.Enums.Badges.Outstanded, localizationFacade));
        // The Aot badge is added only for orders that are not Cvz.
        if (Entity is { IsAot: true, IsCvz: false })
            Badges.Add(new BadgeItemViewModel(Data.Enums.Badges.Aot, localizationFacade));

        // Each badge except the three delivery ones is added when its description appears in the
        // store name, ignoring case. One store name can match several badges and add all of them.
        if (!string.IsNullOrEmpty(documentItemEntity.StoreName))
            foreach (var enumValue in Enum.GetValues(typeof(Data.Enums.Badges)).Cast<Data.Enums.Badges>()
                .Except(new[]
                    { Data.Enums.Badges.SelfPickup, Data.Enums.Badges.ToClient, Data.Enums.Badges.DeliveryService }))
                if (Entity.StoreName.ToUpper().Contains(enumValue.GetDescription().ToUpper(),
                        StringComparison.InvariantCultureIgnoreCase))
                    Badges.Add(new BadgeItemViewModel(enumValue, localizationFacade));

        // Payment badges apply only to non-Cvz orders; any other payment status adds none.
        if (!Entity.IsCvz)
        {
            if (Entity.PaidStatus == OnlineOrderPaymentStatus.NonCash)
                Badges.Add(new BadgeItemViewModel(Data.Enums.Badges.NonCash, localizationFacade));
            if (Entity.PaidStatus == OnlineOrderPaymentStatus.PaidNonCash)
                Badges.Add(new BadgeItemViewModel(Data.Enums.Badges.PaidNonCash, localizationFacade));
        }

        // Delivery type ids 2, 3 and 4 map to the three delivery badges that the store-name loop
        // skips; any other id adds no delivery badge.
        switch (Entity.DeliveryTypeId)
        {
            case 2:
                Badges.Add(new BadgeItemViewModel(Data.Enums.Badges.SelfPickup, localizationFacade));
                break;
            case 3:
                Badges.Add(new BadgeItemViewModel(Data.Enums.Badges.ToClient, localizationFacade));
                break;
            case 4:
                Badges.Add(new BadgeItemViewModel(Data.Enums.Badges.DeliveryService, localizationFacade));
                break;
        }

        DocumentStatus = Entity.Status;
    }

    /// <summary>
    /// With a client number the name gets a " /" suffix and ClientNumber returns the labelled
    /// number; without one ClientNumber is empty.
    /// </summary>
    public override string Name => Entity.ClientNumber.HasValue ? base.Name + " /" : base.Name;

    public string ClientNumber => Entity.ClientNumber.HasValue
        ? $"{Strings.OnlineOrderDocumentNameClientNumberTitle} ({Entity.ClientNumber})"
        : string.Empty;

    public OnlineOrderProcessDocumentViewModel<OnlineOrderItemEntity> ProcessDocument { get; }

    /// <summary>
    /// Selected count wrapped by WrapWithSeparator with '%', then the total; e.g. 3 of 10 gives the
    /// wrapped "3" followed by "/10".
    /// </summary>
    public string ProcessedItemsStringPresentation => $"{Entity.SkuSelectedCount.ToString().WrapWithSeparator('%')}/" +
                                                      $"{Entity.SkuTotalCount}";

    public string Department => GetDepartment();

    public string Store => GetStore();

    public SafeObservableCollection<BadgeItemViewModel> Badges { get; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public override string Subtitle => GetResponsiblePerson();

    public override string CreatedAt => Entity.DateOfCreation.GetFormattedCreationDate();

    public override void OnLanguageChanged()
    {
        base.OnLanguageChanged();
        // Re-raising DocumentStatus makes bindings on the status refresh after a language change.
        RaisePropertyChanged(() => DocumentStatus);
    }

    public OnlineOrderDocumentStatus DocumentStatus
    {
        get => _documentStatus;
        set => SetProperty(ref _documentStatus, value);
    }

    public bool HasComment1C { get; }

    public bool HasQuickActions => Entity.DocumentState.QuickActions.IsNotEmpty();

    private string GetResponsiblePerson()
    {
        // The five Cvz categories show the Cvz assignee, or the no-person text when none is set.
        switch (_onlineOrderCategory)
        {
            case OnlineOrderCategory.TransferToCVZ:
            case OnlineOrderCategory.WaitingForAcceptionCvz:
            case OnlineOrderCategory.OutstandedCvz:
            case OnlineOrderCategory.CompletedCvz:
            case OnlineOrderCategory.WaitingForDeployCvz:
                return Entity.AssigneeCvzEmployee == null ? Strings.OnlineOrdersNoPerson : Entity.AssigneeCvzEmployee.FullName;
            default:
                // Other categories choose by status: InProgress shows who accepted, Completed,
                // CompletedNotPassed and Deleted show who closed, and any other status shows the
                // no-person text.
                return DocumentStatus switch
                {
                    OnlineOrderDocumentStatus.InProgress => Entity.AcceptedPerson != null
                        ? Entity.AcceptedPerson.ToString()
                        : Strings.OnlineOrdersNoPerson,
                    OnlineOrderDocumentStatus.Completed => Entity.ClosedPerson != null
                        ? Entity.ClosedPerson.ToString()
                        : Strings.OnlineOrdersNoPerson,
                    OnlineOrderDocumentStatus.CompletedNotPassed => Entity.ClosedPerson != null
                        ? Entity.ClosedPerson?.ToString()
                        : Strings.OnlineOrdersNoPerson,
                    OnlineOrderDocumentStatus.Deleted => Entity.ClosedPerson != null
                        ? Entity.ClosedPerson?.ToString()
                        : Strings.OnlineOrdersNoPerson,
                    _ => Strings.OnlineOrdersNoPerson
                };
        }
    }

    private string GetDepartment()
    {
        if (Entity.Department == null)
            return Strings.AppDepartmentEmpty;
        // Only the first sub-department is shown, or "-" when there is none; e.g. code 12, name
        // "Tools" and no sub-departments give "12 Tools / -".
        var subDepartment = Entity.SubDepartments.FirstOrDefault()?.FullName ?? "-";
        return $"{Entity.Department.Code} {Entity.Department.Name} / {subDepartment}";
    }

    private string GetStore()
    {
        // Non-Cvz orders return null; Cvz orders fall back to the empty-destination text when the
        // recipient name is null.
        if (!Entity.IsCvz)
            return null;
        return Entity.StoreRecipientName ?? Strings.OnlineOrdersEmptyDestinationMarket;
    }
}
