/*
 * Turns display property DTOs into a three-level entity tree: groups, the properties in each
 * group, and the values of each property. Each level maps its children through the next private
 * Map overload. A null group or property DTO goes to ThrowThenHandle with a
 * ShouldNotBeNullException, and the value that call returns is used in place of the entity.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Dtos.Assortment.Goods;
using Assistant.Data.Entities.Assortment.Goods;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using Assistant.Resources;
using Strings = Assistant.Resources.Strings;

namespace Assistant.Mappers
{
    public static class PropertiesMapper
    {
        public static IEnumerable<DisplayPropertiesEntity> Map(this IEnumerable<DisplayPropertyDto> dtos) => dtos.Select(dto => dto.Map()).ToList();

        private static DisplayPropertiesEntity Map(this DisplayPropertyDto displayPropertyDto)
        {
            if (displayPropertyDto == null)
            {
                return new ShouldNotBeNullException(nameof(displayPropertyDto)).ThrowThenHandle<DisplayPropertiesEntity>();
            }
            // Group is used only when IsNotEmpty accepts it. Otherwise the group takes the
            // localized PropertiesTitle resource string as its name.
            var groupName = displayPropertyDto.Group.IsNotEmpty() ? displayPropertyDto.Group : Strings.PropertiesTitle;
            // When GroupProperties is null, null is passed on instead of an empty list.
            return new DisplayPropertiesEntity(groupName, displayPropertyDto?.GroupProperties?.Map());
        }

        private static List<GroupPropertyEntity> Map(this IEnumerable<GroupPropertyDto> dtos)
            => dtos.Select(prop => prop.Map()).ToList();

        private static GroupPropertyEntity Map(this GroupPropertyDto propertyDto)
        {
            if (propertyDto == null)
            {
                return new ShouldNotBeNullException(nameof(propertyDto)).ThrowThenHandle<GroupPropertyEntity>();
            }
            
            // PropertyValues is projected lazily and not made into a list, so the value mapping
            // runs each time that sequence is enumerated.
            return new GroupPropertyEntity(propertyDto.Id, propertyDto.Name, propertyDto.PropertyValues
                .Select(propertyValue => propertyValue.Map()));
        }

        private static PropertyValueEntity Map(this PropertyValueDto propertyValueDto)
        {
            return new PropertyValueEntity(propertyValueDto.Value, propertyValueDto.Hint);
        }
    }
}
