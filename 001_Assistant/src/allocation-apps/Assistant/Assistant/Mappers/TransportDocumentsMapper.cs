/*
 * Converts service-document DTOs into application entities and converts some entities back into
 * outgoing DTOs, all as static extension methods picked by argument type. The two document roots
 * build their entities by copying scalar fields and calling the smaller private Map overloads for
 * each nested part, such as customer, address, delivery date, delivery documents, costs and
 * payment. Document state is always mapped together with a quick-action list, taken from the root
 * or left empty for nested documents. Category catalog arrays map to immutable lists, with a null
 * array becoming empty, and scope, input type and condition action strings are parsed into enums
 * with fallback values. The reverse ToDto and ToServicesDocumentDto methods turn entities into
 * request DTOs, converting between decimal and double.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Assistant.Data;
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Services;
using Assistant.Data.Dtos.Documents.Services.Delivery;
using Assistant.Data.Dtos.Documents.Services.Delivery.Intervals;
using Assistant.Data.Dtos.Documents.Services.Metadata;
using Assistant.Data.Dtos.Documents.Services.QuickAction;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Entities.Documents.Services.Delivery;
using Assistant.Data.Entities.Documents.Services.Delivery.Intervals;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Entities.Documents.Services.QuickAction;
using Assistant.Data.Enums;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.Services;
using Assistant.Mappers.Catalog;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Mappers
{
    /// <summary>
    /// Many overloads share the name Map and differ only by parameter type, so a call such as
    /// dto.Sections.Map() resolves by the static type of its receiver.
    /// </summary>
    public static class TransportDocumentsMapper
    {
        /// <summary>
        /// Eager: the result is a materialized List, so every item is mapped once, here.
        /// </summary>
        public static IList<DocumentItemEntity<ActionType>> Map(
            this IEnumerable<ServicesDocumentItemRootDto> documentItemsDto)
        {
            return documentItemsDto.Select(dto => dto.Map()).ToList();
        }

        public static DocumentItemEntity<ActionType> Map(this ServicesDocumentItemRootDto servicesDocumentItemRootDto)
        {
            // Document and DocumentCustomer are dereferenced without null checks, so both must be
            // present. The state mapping receives the root's QuickActions alongside the document
            // state.
            return new DocumentItemEntity<ActionType>(
                servicesDocumentItemRootDto.Document.Id,
                servicesDocumentItemRootDto.Document.Name,
                servicesDocumentItemRootDto.Document.Number,
                servicesDocumentItemRootDto.Document.Basis,
                servicesDocumentItemRootDto.Document.Amount,
                servicesDocumentItemRootDto.Document.AmountNds,
                servicesDocumentItemRootDto.Document.DepartmentId,
                servicesDocumentItemRootDto.Document.DepartmentName,
                servicesDocumentItemRootDto.Document.AuthorId,
                servicesDocumentItemRootDto.Document.AuthorName,
                servicesDocumentItemRootDto.Document.DateOfCreation,
                servicesDocumentItemRootDto.Document.Type,
                servicesDocumentItemRootDto.Document.DocumentCustomer.Map(),
                servicesDocumentItemRootDto.Document.DocumentState.Map<ActionType>(servicesDocumentItemRootDto.QuickActions))
            {
                Agent = servicesDocumentItemRootDto.Document.AgentName
            };
        }

        public static ServicesDocumentEntity Map(this ServicesDocumentRootDto rootDto)
        {
            var rawEntity = rootDto.Document;

            // Customer, Receiver and Agent use ?. and become null when absent. Delivery,
            // DeliveryDocuments, Online, Shipment, CostOfServices and Payment are passed straight
            // to mappers that read their members at once, so they must be non-null.
            var entity = new ServicesDocumentEntity(
                rawEntity.DocId,
                rawEntity.DocName,
                rawEntity.MarketId,
                rawEntity.DocCreated,
                rawEntity.DocBarcode,
                rawEntity.CreatedPersonId,
                rawEntity.CreatedPerson,
                rawEntity.ShippedPersonId,
                rawEntity.ShippedPersonName,
                rawEntity.Customer?.Map(),
                rawEntity.Receiver?.Map(),
                rawEntity.Delivery.Map(),
                rawEntity.DeliveryDocuments.Map(),
                rawEntity.Online.Map(),
                rawEntity.Shipment.Map(),
                rawEntity.CostOfServices.Map(),
                rawEntity.Payment.Map(),
                rawEntity.Agent?.Map(),
                rawEntity.CustomerAndReceiverDataMatch,
                rawEntity.DocumentState.Map<ActionType>(rootDto.QuickActions),
                rawEntity.IsOnline);

            return entity;
        }

        /// <summary>
        /// Cities are projected inline; a null list throws, because Select does not accept null.
        /// </summary>
        public static List<CityEntity> Map(this List<CityDto> dto)
            => dto.Select(c => new CityEntity(c.Id, c.Name, c.RegionId)).ToList();

        /// <summary>
        /// Each street goes through the private StreetDto overload further down.
        /// </summary>
        public static List<StreetEntity> Map(this List<StreetDto> dto)
            => dto.Select(c => c.Map()).ToList();

        private static ServicesCustomerEntity Map(this ServicesCustomerDto dto)
        {
            // Only the three name parts and two phone numbers are carried over.
            var entity = new ServicesCustomerEntity(
                dto.Name,
                dto.Surname,
                dto.Patronymic,
                dto.PhoneNumberFirst,
                dto.PhoneNumberSecond);

            return entity;
        }

        /// <summary>
        /// Unlike the category arrays below, this overload has no null fallback.
        /// </summary>
        public static IImmutableList<DeliveryCostEntity> Map(this DeliveryCostDto[] dto)
            => dto.Select(c => c.Map()).ToImmutableList();

        public static DeliveryCostEntity Map(this DeliveryCostDto dto)
        {
            // The nullable cost fields keep null, and otherwise the value is converted to decimal,
            // so a Cost of 12.5 becomes 12.5m.
            var entity = new DeliveryCostEntity(
                dto.GoodId,
                dto.Articul,
                dto.GoodName,
                dto.Barcode,
                dto.Cost is null ? null : (decimal)dto.Cost,
                dto.Discount is null ? null : (decimal)dto.Discount,
                dto.ToPay is null ? null : (decimal)dto.ToPay);

            return entity;
        }

        public static CostOfServiceItemEntity ToCostOfService(this DeliveryCostEntity entity)
        {
            // Turns a delivery cost into a cost-of-service line with the line id fixed to the
            // string "0"; the other fields are copied unchanged.
            var costOfService = new CostOfServiceItemEntity(
                "0",
                entity.GoodId,
                entity.Articul,
                entity.GoodName,
                entity.Barcode,
                entity.Cost,
                entity.Discount,
                entity.ToPay);

            return costOfService;
        }

        /// <summary>
        /// Null-tolerant: a null array yields the shared empty list, and the method group Map
        /// resolves to the single-DTO overload.
        /// </summary>
        public static IImmutableList<CategoryEntity> Map(this CategoryDto[] dtos) =>
            dtos?.Select(Map).ToImmutableList() ?? ImmutableList<CategoryEntity>.Empty;

        public static CategoryEntity Map(this CategoryDto dto)
            => new(
                (ServicesCreateCategoryType)dto.Id,
                dto.Label ?? string.Empty,
                dto.Description ?? string.Empty,
                dto.Sections.Map(),
                dto.Conditions.Map());

        public static IImmutableList<CategorySectionEntity> Map(this CategorySectionDto[] dtos) =>
            dtos?.Select(Map).ToImmutableList() ?? ImmutableList<CategorySectionEntity>.Empty;

        public static CategorySectionEntity Map(this CategorySectionDto dto)
            => new(
                dto.Name ?? string.Empty,
                dto.Id,
                dto.Label ?? string.Empty,
                dto.Properties.Map(),
                dto.MarketDeliveryTypeIntervals?.Map(),
                dto.Expandable,
                GetServiceScopes(dto.Scope));

        public static IImmutableList<CategoryConditionEntity> Map(this SectionConditionDto[] dtos) =>
            dtos?.Select(Map).ToImmutableList() ?? ImmutableList<CategoryConditionEntity>.Empty;

        /// <summary>
        /// DoAction text is parsed by GetConditionAction, so an unrecognized action becomes
        /// ConditionAction.None rather than throwing.
        /// </summary>
        public static CategoryConditionEntity Map(this SectionConditionDto dto)
            => new CategoryConditionEntity(
                dto.IfFieldCode,
                dto.IfValue,
                dto.DoFieldCode,
                GetConditionAction(dto.DoAction));

        /// <summary>
        /// Returns the concrete ImmutableList type, not the interface the sibling overloads return.
        /// </summary>
        public static ImmutableList<SectionPropertyEntity> Map(this SectionPropertyDto[] dtos) =>
            dtos?.Select(Map).ToImmutableList() ?? ImmutableList<SectionPropertyEntity>.Empty;

        public static SectionPropertyEntity Map(this SectionPropertyDto dto)
            => new(
                dto.Name,
                dto.Label ?? string.Empty,
                dto.Type,
                dto.Required,
                dto.Length,
                dto.Value ?? dto.Values.Map().FirstOrDefault()?.Id,
                dto.Disabled ?? false,
                dto.GroupId ?? Guid.NewGuid().ToString(),
                dto.Values.Map(),
                GetServiceScopes(dto.Scope),
                Enum.TryParse<PropertyInputType>(dto.InputType, true, out var propertyInputType)
                    ? propertyInputType
                    : PropertyInputType.Autocomlete,
                dto.Parameters?.Map());

        /// <summary>
        /// A null array becomes a new empty mutable List.
        /// </summary>
        public static List<SectionPropertyValueEntity> Map(this SectionPropertyValueDto[] dtos) =>
            dtos?.Select(Map).ToList() ?? new List<SectionPropertyValueEntity>();

        public static SectionPropertyValueEntity Map(this SectionPropertyValueDto dto)
        {
            // A missing Discount becomes 0, and Description is copied as is, null included.
            var result = new SectionPropertyValueEntity(dto.Id, dto.Name)
            {
                Discount = dto.Discount ?? 0,
                Description = dto.Description
            };

            return result;
        }

        public static PropertyParametersEntity Map(this PropertyParametersDto dto) =>
            new PropertyParametersEntity(dto.PolygonSettlementIds);

        /// <summary>
        /// Outgoing direction, from delivery documents to create-request DTOs; a null array yields
        /// an empty array.
        /// </summary>
        public static ServicesCreateDocumentDto[] ToServicesDocumentDto(
            this DeliveryDocumentEntity[] entities)
            => entities?.Select(ToServicesDocumentDto).ToArray() ?? Array.Empty<ServicesCreateDocumentDto>();

        public static ServicesCreateDocumentDto ToServicesDocumentDto(this DeliveryDocumentEntity entity)
        {
            return new ServicesCreateDocumentDto
            {
                ServiceLineId = entity.ServiceLineId,
                DocId = entity.DocId,
                DocName = entity.DocName,
                Amount = entity.Amount,
                AmountNds = entity.AmountNds,
                WeightGross = (decimal)entity.WeightGross
            };
        }

        /// <summary>
        /// Null-tolerant array overload for the reverse cost conversion.
        /// </summary>
        public static DeliveryCostDto[] ToDto(this DeliveryCostEntity[] entities)
            => entities?.Select(ToDto).ToArray() ?? Array.Empty<DeliveryCostDto>();

        public static DeliveryCostDto ToDto(this DeliveryCostEntity entity)
        {
            return new DeliveryCostDto
            {
                GoodId = entity.GoodId,
                Articul = entity.Articul,
                GoodName = entity.GoodName,
                Barcode = entity.Barcode,
                Cost = (double?)entity.Cost,
                Discount = (double?)entity.Discount,
                ToPay = (double?)entity.ToPay
            };
        }

        /// <summary>
        /// Builds update requests for goods dimensions; a null array yields an empty array.
        /// </summary>
        public static WdcUpdateDto[] ToDto(this ServicesWdcEntity[] entities)
            => entities?.Select(ToDto).ToArray() ?? Array.Empty<WdcUpdateDto>();

        public static WdcUpdateDto ToDto(this ServicesWdcEntity entity)
        {
            // GoodPart is sent as Part. Descriptive fields read from the DTO, such as names and
            // volume, are not part of the update.
            return new WdcUpdateDto
            {
                GoodId = entity.GoodId,
                Height = entity.Height,
                IsManual = entity.IsManual,
                Length = entity.Length,
                Part = entity.GoodPart,
                PartPackId = entity.PartPackId,
                RepackingFactor = entity.RepackingFactor,
                ServiceGoodDimensionId = entity.ServiceGoodDimensionId,
                StackingFactor = entity.StackingFactor,
                WeightGrossKg = entity.WeightGrossKg,
                WeightNetKg = entity.WeightNetKg,
                Width = entity.Width
            };
        }

        /// <summary>
        /// DeliveryIntervals must be non-null, because the array overload it calls has no null
        /// guard.
        /// </summary>
        public static DeliveryTypeIntervalsEntity Map(this DeliveryTypeIntervalsDto dto)
            => new DeliveryTypeIntervalsEntity(
                dto.DeliveryTypeId,
                dto.DeliveryIntervals.Map());

        /// <summary>
        /// No null fallback here; a null array throws.
        /// </summary>
        public static DeliveryTypeIntervalsEntity[] Map(this DeliveryTypeIntervalsDto[] dtos)
            => dtos.Select(dto => dto.Map()).ToArray();

        public static DeliveryIntervalEntity Map(this DeliveryIntervalDto dto)
        {
            // Date arrives as text; a malformed string makes Parse throw FormatException, and so
            // do malformed time strings below.
            var date = DateTimeOffset.Parse(dto.Date);

            return new DeliveryIntervalEntity(
                date,
                new DateTimeOffsetRange(
                    date.Date.Add(TimeSpan.Parse(dto.DeliveryTimeFrom)),
                    date.Date.Add(TimeSpan.Parse(dto.DeliveryTimeTo)),
                    "HH:mm"),
                dto.TimeStep);
        }

        /// <summary>
        /// No null fallback here; a null array throws.
        /// </summary>
        public static DeliveryIntervalEntity[] Map(this DeliveryIntervalDto[] dtos)
            => dtos.Select(dto => dto.Map()).ToArray();

        public static IEnumerable<DeliveryDocumentEntity> ToDeliveryDocuments(
            this IEnumerable<ServicesSalesDocumentEntity> entities)
        {
            // Deferred: entities are rebuilt each time the returned sequence is enumerated.
            return entities.Select(entity => entity.ToDeliveryDocument());
        }

        public static DeliveryDocumentEntity ToDeliveryDocument(this ServicesSalesDocumentEntity entity)
        {
            // The service line id and the ChildInService count start at 0 for documents not yet in
            // the service. IsPaid is true only when the composite paid state is Full, so a partly
            // paid document maps to false. DocumentState must be non-null.
            return new DeliveryDocumentEntity(
                0,
                entity.Id,
                entity.Name,
                (double)entity.WeightGross,
                entity.Amount,
                entity.AmountNds,
                0,
                entity.FillStatus,
                entity.DocumentState.CompositeStateEntity.Paid == DocumentPaidState.Full,
                entity.Paid,
                entity.DocType,
                entity.DocumentState);
        }

        /// <summary>
        /// Deferred like ToDeliveryDocuments; each item uses the private ServicesWdcDto overload.
        /// </summary>
        public static IEnumerable<ServicesWdcEntity> Map(this IEnumerable<ServicesWdcDto> dtos)
            => dtos.Select(dto => dto.Map());

        /// <summary>
        /// Address and DateAndTypeOfDelivery are mapped without null checks, so both must be
        /// present.
        /// </summary>
        private static InfoEntity Map(this InfoDto dto) => new InfoEntity(
            dto.Address.Map(),
            dto.HasDelivery,
            dto.HasLift,
            dto.Floor,
            dto.Apartment,
            dto.LiftTypeId,
            dto.LiftTypeName,
            dto.DateAndTypeOfDelivery.Map());

        /// <summary>
        /// Straight field copy of the address, coordinates and travel notes included.
        /// </summary>
        private static ServicesAddressEntity Map(this ServicesAddressDto dto) => new ServicesAddressEntity(
            dto.SettlementID,
            dto.SettlementName,
            dto.StreetId,
            dto.StreetName,
            dto.HouseNumber,
            dto.Corps,
            dto.Entrance,
            dto.Code,
            dto.Latitude,
            dto.Longitude,
            dto.FeaturesOfTravel);

        private static DeliveryDateTypeEntity Map(this DeliveryDateTypeDto dto)
        {
            return new DeliveryDateTypeEntity(
                dto.TypeID,
                dto.TypeName,
                dto.Date,
                dto.DeliveryTimeFrom is not null && dto.Date is not null
                    ? new DateTimeOffset(
                        DateOnly.FromDateTime(dto.Date.Value.Date),
                        TimeOnly.FromTimeSpan(dto.DeliveryTimeFrom.Value),
                        dto.Date.Value.Offset)
                    : null,
                dto.DeliveryTimeTo is not null && dto.Date is not null
                    ? new DateTimeOffset(
                        DateOnly.FromDateTime(dto.Date.Value.Date),
                        TimeOnly.FromTimeSpan(dto.DeliveryTimeTo.Value),
                        dto.Date.Value.Offset)
                    : null,
                dto.Manipulator,
                dto.OtherActionsWithTheGoods,
                dto.Comment,
                dto.IsOpenDate);
        }

        /// <summary>
        /// Null list throws; nested delivery documents are mapped one by one.
        /// </summary>
        private static List<DeliveryDocumentEntity> Map(this List<DeliveryDocumentDto> dtos) =>
            dtos.Select(dto => dto.Map()).ToList();

        /// <summary>
        /// Nested delivery documents get an empty quick-action list, so their state is mapped with
        /// no actions.
        /// </summary>
        private static DeliveryDocumentEntity Map(this DeliveryDocumentDto dto)
            => new DeliveryDocumentEntity(
                dto.ServiceLineId,
                dto.DocId,
                dto.DocName,
                dto.WeightGross,
                dto.Amount,
                dto.AmountNds,
                dto.ChildInService,
                dto.FillStatus,
                dto.IsPaid,
                dto.Paid,
                dto.DocType,
                dto.DocumentState.Map<ActionType>(new List<QuickActionDto>()));

        /// <summary>
        /// Straight copy of the shipment status fields.
        /// </summary>
        private static ServiceShipmentInfoEntity Map(this ServicesShipmentInfoDto dto)
            => new ServiceShipmentInfoEntity(
                dto.TransferToWarehouse,
                dto.DeliveryToTheBuyer,
                dto.CurrentStatus);

        private static List<CostOfServiceItemEntity> Map(this List<CostOfServiceItemDto> dtos) =>
            dtos.Select(dto => dto.Map()).ToList();

        /// <summary>
        /// Explicit double-to-decimal casts keep null but throw OverflowException for NaN or
        /// out-of-range values.
        /// </summary>
        private static CostOfServiceItemEntity Map(this CostOfServiceItemDto dto)
            => new CostOfServiceItemEntity(
                dto.LineId,
                dto.GoodId,
                dto.Articul,
                dto.GoodName,
                dto.Barcode,
                (decimal?)dto.Cost,
                (decimal?)dto.Discount,
                (decimal?)dto.ToPay);

        /// <summary>
        /// Straight copy of the payment fields; the amounts are copied as they are, with no
        /// conversion.
        /// </summary>
        private static ServicesPaymentInfoEntity Map(this ServicesPaymentInfoDto dto)
            => new ServicesPaymentInfoEntity(
                dto.PaymentTypeId,
                dto.PaymentTypeName,
                dto.PaymentDetails,
                dto.Cost,
                dto.Quantity,
                dto.Discount,
                dto.ToPay,
                dto.ServicePaymentMethodId,
                dto.ServicePaymentMethodName,
                dto.IsPaid,
                dto.ServicePaymentTypeId,
                dto.ServicePaymentTypeName);

        private static StreetEntity Map(this StreetDto dto)
            => new StreetEntity(
                dto.Id,
                dto.Name,
                dto.Prefix,
                dto.District,
                dto.CityId,
                dto.FullName);

        private static ServicesOnlineEntity Map(this ServicesOnlineDto dto) => new ServicesOnlineEntity(
            dto.StateId,
            dto.StateName,
            dto.OrderNumber,
            dto.MoveToOnlineStoreDate,
            dto.DeliveryToBuyerDate,
            dto.LoadedToOnline);

        /// <summary>
        /// Parsing ignores case; null, empty or unknown text yields ConditionAction.None.
        /// </summary>
        private static ConditionAction GetConditionAction(string action) =>
            Enum.TryParse<ConditionAction>(action, true, out var result) ? result : ConditionAction.None;

        private static IImmutableList<ServicesScope> GetServiceScopes(string scope)
        {
            // An empty or whitespace scope means the single scope Calc.
            if (string.IsNullOrWhiteSpace(scope))
                return new[] { ServicesScope.Calc }.ToImmutableList();

            // Each comma-separated part is parsed on its own, ignoring case, and a part that fails
            // becomes Calc. Duplicates are kept, so "Calc,foo" gives [Calc, Calc], and ",," gives
            // three Calc entries.
            return scope.Split(',')
                .Select(s => Enum.TryParse<ServicesScope>(s, true, out var result) ? result : ServicesScope.Calc)
                .ToImmutableList();
        }

        /// <summary>
        /// Copies every dimension field, including names and volume, which the reverse ToDto leaves
        /// out.
        /// </summary>
        private static ServicesWdcEntity Map(this ServicesWdcDto dto)
        {
            return new ServicesWdcEntity(
                dto.ServiceGoodDimensionId,
                dto.GoodDimensionId,
                dto.Articul,
                dto.GoodName,
                dto.GoodId,
                dto.Quantity,
                dto.PartPackId,
                dto.PackName,
                dto.GoodPart,
                dto.Height,
                dto.Width,
                dto.Length,
                dto.WeightNetKg,
                dto.WeightGrossKg,
                dto.Volume,
                dto.RepackingFactor,
                dto.StackingFactor,
                dto.IsManual,
                dto.SellPackName);
        }
    }
}
