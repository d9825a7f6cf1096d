/*
 * Converts online-order filtering and sorting data between DTOs and entities. Categories, pinned
 * filters and filter items come in from DTOs, while sort settings and filter properties go out as
 * DTOs. For each filter item, a property type is derived from the item's name or value type. That
 * property type then picks a typed overload, which casts the DTO to its subclass and maps its
 * values, bool value, range settings or external source. The generic list and range overloads
 * recurse into value mappings. Department values go through a separate department mapping.
 */
using Assistant.Data.Dtos.Documents.Online;
using Assistant.Data.Dtos.Documents.Online.Filtering;
using Assistant.Data.Dtos.Documents.Online.Sorting;
using Assistant.Data.Dtos.Organization.Structure;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Online.Filtering;
using Assistant.Data.Entities.Documents.Online.Sorting;
using Assistant.Data.Entities.Organization;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Extensions;
using Assistant.Mappers.OnlineOrders.Filtering;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assistant.Mappers.OnlineOrders
{
    public static class OnlineOrderCategoriesMapper
    {
        public static IList<OnlineOrderCategoryEntity> Map(this IEnumerable<OnlineOrderCategoryItemDto> dto)
        {
            // Each item's category and count are copied, and the result is materialized into a
            // list.
            return dto.Select(category => new OnlineOrderCategoryEntity(category.Category, category.Count)).ToList();
        }

        public static IList<CustomSortDto> Map(this IEnumerable<CustomSortEntity> entities)
        {
            // Each sort entity goes through the single-entity overload below.
            return entities.Select(entity => Map(entity)).ToList();
        }

        public static CustomSortDto Map(this CustomSortEntity entity)
        {
            return new CustomSortDto
            {
                FieldName = GetSortOnlineOrderSortByFieldName(entity.SortBy),
                Direction = entity.Direction,
            };
        }

        public static IList<FilterPropertyDto> Map(this IList<FilterPropertyEntity> entity)
        {
            // The method group resolves to the single-property overload, copying key and value per
            // item.
            return entity.Select(Map).ToList();
        }

        public static FilterPropertyDto Map(this FilterPropertyEntity entity)
        {
            return new FilterPropertyDto
            {
                Key = entity.Key,
                Value = entity.Value
            };
        }

        public static CategoriesItemEntity[] Map(this CategoriesItemDto[] dtos)
        {
            return dtos.Select(Map).ToArray();
        }

        public static CategoriesItemEntity Map(this CategoriesItemDto dto)
        {
            // The pinned filter array is converted by the array overload below.
            return new CategoriesItemEntity(dto.Category, dto.PinnedFilters.Map());
        }

        public static PinnedFilterEntity[] Map(this PinnedFilterDto[] dtos)
        {
            return dtos.Select(Map).ToArray();
        }

        public static PinnedFilterEntity Map(this PinnedFilterDto dto)
        {
            // The key and values are passed through unchanged.
            return new PinnedFilterEntity(dto.Key, dto.Values);
        }

        public static FilterItemEntity[] Map(this FilterItemDto[] dto)
        {
            return dto.Select(Map).ToArray();
        }

        public static FilterItemEntity Map(this FilterItemDto dto)
        {
            // The property type is computed first because the guarded switch arms depend on it.
            var propType = GetFilterPropertyType(dto.ValueType, dto.Name);
            // The guarded Enum arms must precede the plain Enum arm, or every enum item would be
            // mapped as a string list. For example, an Enum item whose name parses to Statuses is
            // read as a list of document statuses. An Enum item with an unmatched name gets List
            // and falls to the string arm. An Object item that is not Departments reaches the
            // default arm.
            return dto.ValueType switch
            {
                FilterValueType.Enum
                when propType is FilterPropertyValueType.Statuses => (dto as ListFilterItemDto<OnlineOrderDocumentStatus>).Map(propType),
                FilterValueType.Enum when propType is FilterPropertyValueType.PaymentStatuses => (dto as ListFilterItemDto<OnlineOrderPaymentStatus>)
                    .Map(propType),
                FilterValueType.Enum
                when propType is FilterPropertyValueType.StatusesCvz => (dto as ListFilterItemDto<OnlineOrderCvzStatus>).Map(propType),
                FilterValueType.Enum => (dto as ListFilterItemDto<FilterValueDto<string>>).Map(propType),
                FilterValueType.Bool => (dto as BoolFilterItemDto).Map(propType),
                FilterValueType.Date => (dto as RangeFilterItemDto<DateTime, TimeSpan>).Map(propType),
                FilterValueType.External => (dto as ExternalFilterItemDto).Map(propType),
                FilterValueType.Object when propType == FilterPropertyValueType.Departments => (dto as ListFilterItemDto<DepartmentDto>)
                    .Map(propType),
                _ => dto.Map(propType)
            };
        }

        /// <summary>
        /// This overload carries only the fields shared by every filter item and serves types with
        /// no extra payload.
        /// </summary>
        private static FilterItemEntity Map(this FilterItemDto dto, FilterPropertyValueType propType)
        {
            return new FilterItemEntity(dto.Id,
                dto.Name,
                dto.ValueType,
                dto.Sort,
                dto.Multiple,
                dto.IsHide,
                propType);
        }

        /// <summary>
        /// The values are mapped through the generic value overload, so T is the same on both
        /// sides.
        /// </summary>
        private static ListFilterItemEntity<T> Map<T>(this ListFilterItemDto<T> dto, FilterPropertyValueType propType)
        {
            return new ListFilterItemEntity<T>(dto.Id,
                dto.Name,
                dto.ValueType,
                dto.Sort,
                dto.Multiple,
                dto.IsHide,
                propType,
                dto.Values.Map());
        }

        /// <summary>
        /// C# prefers this non-generic overload over the generic list one for department lists, so
        /// each department is converted to an entity.
        /// </summary>
        private static ListFilterItemEntity<DepartmentEntity> Map(this ListFilterItemDto<DepartmentDto> dto, FilterPropertyValueType propType)
        {
            return new ListFilterItemEntity<DepartmentEntity>(dto.Id,
                dto.Name,
                dto.ValueType,
                dto.Sort,
                dto.Multiple,
                dto.IsHide,
                propType,
                dto.Values.Map());
        }

        private static FilterValueEntity<DepartmentEntity>[] Map(this FilterValueDto<DepartmentDto>[] dtos)
        {
            return dtos.Select(Map).ToArray();
        }

        private static FilterValueEntity<DepartmentEntity> Map(this FilterValueDto<DepartmentDto> dto)
        {
            // The value goes through the department mapping, while the id and selection flag are
            // copied.
            return new FilterValueEntity<DepartmentEntity>(dto.Id, dto.Value.Map(), dto.IsSelected);
        }

        private static FilterValueEntity<T>[] Map<T>(this FilterValueDto<T>[] dtos)
        {
            return dtos.Select(Map).ToArray();
        }

        private static FilterValueEntity<T> Map<T>(this FilterValueDto<T> dto)
        {
            // The value is copied unchanged, as the DTO and the entity share the type T.
            return new FilterValueEntity<T>(dto.Id, dto.Value, dto.IsSelected);
        }

        private static BoolFilterItemEntity Map(this BoolFilterItemDto dto, FilterPropertyValueType propType)
        {
            return new BoolFilterItemEntity(dto.Id,
                dto.Name,
                dto.ValueType,
                dto.Sort,
                dto.Multiple,
                dto.IsHide,
                propType,
                dto.Value.Map());
        }

        private static BoolFilterValueEntity Map(this BoolFilterValueDto dto)
        {
            return new BoolFilterValueEntity(dto.Id, dto.Value, dto.IsSelected);
        }

        private static RangeFilterItemEntity<T, T1> Map<T, T1>(this RangeFilterItemDto<T, T1> dto, FilterPropertyValueType propType)
        {
            return new RangeFilterItemEntity<T, T1>(dto.Id,
                dto.Name,
                dto.ValueType,
                dto.Sort,
                dto.Multiple,
                dto.IsHide,
                propType,
                dto.Settings.Map());
        }

        private static RangeSettingsFilterEntity<T, T1> Map<T, T1>(this RangeSettingsFilterDto<T, T1> dto)
        {
            // The minimum, maximum and interval are copied directly, and only the range recurses.
            return new RangeSettingsFilterEntity<T, T1>(dto.Min, dto.Max,
                dto.Interval, dto.Range.Map());
        }

        private static RangeEntity<T> Map<T>(this RangeDto<T> dto)
        {
            // Both ends of the range go through the range value overload.
            return new RangeEntity<T>(dto.From.Map(), dto.To.Map());
        }

        private static RangeValueEntity<T> Map<T>(this RangeValueDto<T> dto)
        {
            return new RangeValueEntity<T>(dto.Name, dto.Id, dto.Value, dto.IsSelected);
        }

        private static ExternalFilterItemEntity Map(this ExternalFilterItemDto dto, FilterPropertyValueType propType)
        {
            // External items carry a values address and a search flag instead of a value list.
            return new ExternalFilterItemEntity(dto.Id,
                dto.Name,
                dto.ValueType,
                dto.Sort,
                dto.Multiple,
                dto.IsHide,
                propType,
                dto.ValuesUri,
                dto.IsSearch);
        }

        private static string GetSortOnlineOrderSortByFieldName(this OnlineOrderSortBy? sortBy)
        {
            return sortBy?.GetDescription();
        }

        private static FilterPropertyValueType GetFilterPropertyType(FilterValueType filterValueType, string? name)
        {
            // The name is matched case-insensitively against FilterPropertyValueType members; a
            // null or unmatched name fails and falls through to the value-type mapping below.
            if (Enum.TryParse<FilterPropertyValueType>(name, true, out var valueType))
            {
                return valueType;
            }

            // For example, a Bool item named "active" gets Bool unless that name matches a member,
            // and a Date item with an unmatched name gets Unknown.
            return filterValueType switch
            {
                FilterValueType.Bool => FilterPropertyValueType.Bool,
                FilterValueType.Enum => FilterPropertyValueType.List,
                _ => FilterPropertyValueType.Unknown
            };
        }
    }
}
