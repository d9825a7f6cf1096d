/*
 * Converts document-list DTOs and stored trade document entities into DocumentItemEntity,
 * DocumentStateEntity, QuickActionEntity and ServicesSalesDocumentEntity objects. Each collection
 * overload calls the matching single-item Map overload through extension-method resolution. State
 * mapping passes its quick-action list to the quick-action overloads, which parse each action id
 * into the caller's TActionType. The DTO paths for document items and services sales documents
 * always pass an empty quick-action list, so their states carry no actions. The trade-entity path
 * instead reuses the entity's existing DocumentState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Catalog;
using Assistant.Data.Dtos.Documents.Services;
using Assistant.Data.Dtos.Documents.Services.QuickAction;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Entities.Documents.Services.QuickAction;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Extensions;

namespace Assistant.Mappers.Catalog;

public static class DocumentItemMapper
{
    /// <summary>
    /// Builds the list immediately, so each DTO is mapped once. An action whose id does not parse
    /// still produces an entry, carrying the default TActionType value.
    /// </summary>
    public static List<QuickActionEntity<TActionType>> Map<TActionType>(
        this IEnumerable<QuickActionDto> quickActionDtos
    ) where TActionType : struct
    {
        return quickActionDtos.Select(dto => dto.Map<TActionType>()).ToList();
    }

    private static QuickActionEntity<TActionType> Map<TActionType>(this QuickActionDto qAction)
        where TActionType : struct
    {
        // Enum parsing accepts member names or numeric text and is case-sensitive. An unknown or
        // null id leaves parsedAction at default, the enum's zero value, instead of failing.
        if (!Enum.TryParse<TActionType>(qAction.Id, out var parsedAction))
        {
            parsedAction = default;
        }

        // An action with no Request gets a null request. Otherwise the request copies Uri and
        // Method and turns each field into a FieldEntity holding its name and value. A null Fields
        // collection becomes an empty list, so code using a non-null request can enumerate its
        // fields without a null check.
        return qAction.Request == null
            ? new QuickActionEntity<TActionType>(parsedAction, qAction.CanExecute, null)
            : new QuickActionEntity<TActionType>(parsedAction,
                                                 qAction.CanExecute,
                                                 qAction.Request != null
                                                     ? new RequestEntity(qAction.Request.Uri,
                                                                         qAction.Request.Method,
                                                                         qAction.Request.Fields
                                                                            ?.Select(field =>
                                                                                                  new
                                                                                                      FieldEntity(
                                                                                                          field.Name,
                                                                                                          field.Value))
                                                                            .ToList() ??
                                                                         Enumerable.Empty<FieldEntity>().ToList())
                                                     : null);
    }

    /// <summary>
    /// Returns a built list, with each item mapped by the single-DTO overload below.
    /// </summary>
    public static IList<DocumentItemEntity<TActionType>> Map<TActionType>(
        this IEnumerable<DocumentItemDto> documentItemsDto
    ) where TActionType : struct
    {
        return documentItemsDto.Select(dto => dto.Map<TActionType>()).ToList();
    }

    /// <summary>
    /// The customer is mapped by the DocumentCustomerDto overload, which accepts a null customer.
    /// The state is given an empty quick-action list.
    /// </summary>
    public static DocumentItemEntity<TActionType> Map<TActionType>(this DocumentItemDto documentItemDto)
        where TActionType : struct
    {
        var result = new DocumentItemEntity<TActionType>(documentItemDto.Id,
                                                         documentItemDto.Name,
                                                         documentItemDto.Number,
                                                         documentItemDto.Basis,
                                                         documentItemDto.Amount,
                                                         documentItemDto.AmountNds,
                                                         documentItemDto.DepartmentId,
                                                         documentItemDto.DepartmentName,
                                                         documentItemDto.AuthorId,
                                                         documentItemDto.AuthorName,
                                                         documentItemDto.DateOfCreation,
                                                         documentItemDto.Type,
                                                         documentItemDto.DocumentCustomer.Map(),
                                                         documentItemDto.DocumentState.Map<TActionType>(
                                                             Enumerable.Empty<QuickActionDto>().ToList()));

        // Only invoices whose AgentName passes IsNotEmpty get an agent. Other document types, and
        // invoices with no agent name, leave Agent unset.
        if (documentItemDto.Type == DocumentType.Invoice && documentItemDto.AgentName.IsNotEmpty())
        {
            result.Agent = documentItemDto.AgentName;
        }

        return result;
    }

    /// <summary>
    /// Copies the paid, shipped, rolled, deleted and Vpl flags plus the composite status into a
    /// DocumentCompositeStateEntity. The supplied quick actions are mapped by the list overload, so
    /// every DTO action yields one entry, in the same order.
    /// </summary>
    public static DocumentStateEntity<TActionType> Map<TActionType>(this DocumentStateDto documentStateDto,
                                                                    List<QuickActionDto> quickActionDtos)
        where TActionType : struct
    {
        return new DocumentStateEntity<TActionType>(
            new DocumentCompositeStateEntity(documentStateDto.Paid,
                                             documentStateDto.Shipped,
                                             documentStateDto.IsRolled,
                                             documentStateDto.IsDeleted,
                                             documentStateDto.IsVpl,
                                             documentStateDto.CompositeStatus),
            quickActionDtos.Map<TActionType>());
    }

    /// <summary>
    /// Builds a list item from a stored trade document instead of a DTO. The document type comes
    /// from the caller rather than from the entity, and the totals come from TotalPrice and
    /// TotalPriceWithNds. The entity's existing DocumentState object is passed through as is.
    /// </summary>
    public static DocumentItemEntity<ActionType> Map(this BaseTradeDocumentEntity documentEntity,
                                                     DocumentType documentType)
    {
        DocumentCustomerEntity customerEntity = null;
        // A customer is created only when the document implements IClientInfoEntity; for any other
        // document it stays null.
        if (documentEntity is IClientInfoEntity clientInfoEntity)
        {
            customerEntity = new DocumentCustomerEntity(clientInfoEntity.ClientName, clientInfoEntity.ClientPhone);
        }

        var entity = new DocumentItemEntity<ActionType>(documentEntity.Id,
                                                        documentEntity.Name,
                                                        documentEntity.Number,
                                                        documentEntity.Basis,
                                                        documentEntity.TotalPrice,
                                                        documentEntity.TotalPriceWithNds,
                                                        documentEntity.DepartmentId,
                                                        documentEntity.DepartmentName,
                                                        documentEntity.AuthorId,
                                                        documentEntity.AuthorName,
                                                        documentEntity.DateOfCreation,
                                                        documentType,
                                                        customerEntity,
                                                        documentEntity.DocumentState);

        // Here the agent depends on the runtime InvoiceEntity type, not on documentType.
        // AgentTitle is assigned even when empty, unlike on the DTO path.
        if (documentEntity is InvoiceEntity invoiceEntity)
        {
            entity.Agent = invoiceEntity.AgentTitle;
        }

        return entity;
    }

    /// <summary>
    /// A null DTO still yields a customer entity with null name and phone, so this overload never
    /// returns a null customer.
    /// </summary>
    public static DocumentCustomerEntity Map(this DocumentCustomerDto documentCustomerDto)
    {
        return new DocumentCustomerEntity(documentCustomerDto?.FullName, documentCustomerDto?.Phone);
    }

    /// <summary>
    /// Returns a deferred LINQ sequence: nothing is mapped until it is enumerated, and enumerating
    /// it twice maps every DTO twice.
    /// </summary>
    public static IEnumerable<ServicesSalesDocumentEntity> Map(
        this IEnumerable<ServicesSalesDocumentDto> dtos)
    {
        return dtos.Select(dto => dto.Map());
    }

    /// <summary>
    /// Copies the sales fields in constructor order and builds the state with ActionType and no
    /// quick actions.
    /// </summary>
    private static ServicesSalesDocumentEntity Map(this ServicesSalesDocumentDto dto)
    {
        return new ServicesSalesDocumentEntity(dto.Id,
                                               dto.Name,
                                               dto.DocType,
                                               dto.StatusId,
                                               dto.Created,
                                               dto.Amount,
                                               dto.AmountNds,
                                               dto.Paid,
                                               dto.ToPay,
                                               dto.DepCode,
                                               dto.AgentName,
                                               dto.Dispatched,
                                               dto.IsDispatched,
                                               dto.DispatchedDoc,
                                               dto.WeightGross,
                                               dto.FillStatus,
                                               dto.DocumentState
                                                  .Map<ActionType>(Enumerable
                                                                      .Empty<QuickActionDto>()
                                                                      .ToList()));
    }
}
