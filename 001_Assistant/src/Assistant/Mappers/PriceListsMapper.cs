/*
 * Builds price-label creation requests from user selections, and maps price-label documents from
 * the server into entities and generic document list items. Creation splits each price tag into
 * one pair per selected format, groups the pairs by format type, and emits one document per type
 * that lists the goods with their counts. Reading keeps a single quantity taken from the
 * document's first line.
 */
using Assistant.Data.Dtos.Documents.PriceLabels;
using Assistant.Data.Dtos.Documents.Services.QuickAction;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Enums.Catalog;
using Assistant.Mappers.Catalog;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assistant.Mappers
{
    public static class PriceListsMapper
    {
        /// <summary>
        /// For example, tag A selects format 1 (quantity 2) and format 2 (quantity 3), and tag B
        /// selects format 1 (quantity 5). This gives a format-1 document with A×2 and B×5 and a
        /// format-2 document with A×3. Each Count comes from the outer item's own format matching
        /// the group type, because the inner Select ignores its argument; that format is always
        /// found because the item joined the group through it. Every selected format needs a
        /// FormatTypeId, since the key's Value is read.
        /// </summary>
        public static IEnumerable<PriceLabelToCreateDocumentDto> ToPriceLabelItems(this IEnumerable<MutablePriceTagEntity> entities) =>
            entities
                .SelectMany(mutableEntity => mutableEntity.SelectedFormats, (entity, formatEntity) => new { PriceLabelTypeId = formatEntity.FormatTypeId, Item = entity })
                .GroupBy(x => x.PriceLabelTypeId, x => x.Item, (priceLabelTypeGroup, entityGroup) => new { PriceLabelTypeId = priceLabelTypeGroup, Items = entityGroup.Select(arg => arg).ToList() })
                .Where(groupedPriceLabelItem => groupedPriceLabelItem != null)
                .Select(groupedPriceLabelItem =>
                    new PriceLabelToCreateDocumentDto
                    {
                        Document = new PriceLabelToCreateDto
                        {
                            PriceLabelTypeId = groupedPriceLabelItem.PriceLabelTypeId.Value,
                            Items = groupedPriceLabelItem.Items.Select(mutableEntity =>
                                new PriceLabelToCreateItemDto
                                {
                                    GoodId = mutableEntity.ProductId,
                                    Count = groupedPriceLabelItem.Items
                                        .Select((entity) => mutableEntity.SelectedFormats
                                            .FirstOrDefault(d => d.FormatTypeId == groupedPriceLabelItem.PriceLabelTypeId).Quantity)
                                        .FirstOrDefault()
                                }).ToList()
                        }
                    });

        public static IList<PriceLabelEntity> Map(this IEnumerable<PriceLabelDto> priceLabelsDtos)
        {
            // A null sequence yields an empty list instead of throwing.
            if (priceLabelsDtos != null)
                return priceLabelsDtos.Select(dto => dto.Map()).ToList();

            return Enumerable.Empty<PriceLabelEntity>().ToList();
        }

        public static PriceLabelEntity Map(this PriceLabelDto priceLabelDto)
        {
            // Only the first line's quantity is kept, and empty Items gives 0. The value is cast
            // to long for the entity.
            var quantity = priceLabelDto.Items.IsNotEmpty() ? priceLabelDto.Items.First().Quantity : 0;
            DateTimeOffset? updateDate = null;
            DateTimeOffset? editDate = null;
            DateTimeOffset? expectedDate = null;
            var priceTagFormat = priceLabelDto.PricelabelType?.Map();

            // The entity starts with no editable price tags and with null edit and update dates.
            var mutablePriceTagEntities = Enumerable.Empty<MutablePriceTagEntity>().ToList();
            var document = priceLabelDto.DocumentState.Map<ActionType>(Enumerable.Empty<QuickActionDto>().ToList());
            return new PriceLabelEntity(
                priceLabelDto.Id,
                priceLabelDto.Name,
                priceLabelDto.Number,
                priceLabelDto.Basis,
                priceLabelDto.StatusId,
                priceLabelDto.Amount,
                priceLabelDto.AmountNds,
                priceLabelDto.DepartmentId,
                priceLabelDto.DepartmentName,
                priceLabelDto.ParentId,
                priceLabelDto.ParentName,
                priceLabelDto.AuthorId,
                priceLabelDto.AuthorName,
                priceLabelDto.DateOfCreation,
                null,
                null,
                expectedDate,
                priceTagFormat,
                document,
                (long)quantity,
                mutablePriceTagEntities);
        }

        /// <summary>
        /// Reduces a price-label entity to the common document list shape. The type is fixed to
        /// PriceLabel, and the customer slot is built from the manager name and market phones.
        /// </summary>
        public static DocumentItemEntity<ActionType> ToDocumentItemEntity(this PriceLabelEntity priceLabelEntity)
        {
            return new DocumentItemEntity<ActionType>(
                priceLabelEntity.Id,
                priceLabelEntity.Name,
                priceLabelEntity.Number,
                priceLabelEntity.Basis,
                priceLabelEntity.Amount,
                priceLabelEntity.AmountNds,
                priceLabelEntity.DepartmentId,
                priceLabelEntity.DepartmentName,
                priceLabelEntity.AuthorId,
                priceLabelEntity.AuthorName,
                priceLabelEntity.DateOfCreation,
                DocumentType.PriceLabel,
                new DocumentCustomerEntity(
                    priceLabelEntity.ManagerName,
                    priceLabelEntity.MarketPhones),
                                    priceLabelEntity.DocumentState);
        }

    }
}
