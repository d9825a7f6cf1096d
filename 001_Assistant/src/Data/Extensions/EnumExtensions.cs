/*
 * Reads metadata attached to enum members by attributes, namely display text, colors and option
 * categories, plus a few fixed mappings for goods types and online order statuses. Each attribute
 * lookup resolves the member's field by name through reflection and falls back to a default when
 * there is no field or no attribute.
 */
using System;
using System.Drawing;
using System.Linq;
using Assistant.Attributes;
using Assistant.Data.Enums;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;
using RENRILIO.Extensions;
using Color = System.Drawing.Color;

namespace Assistant.Extensions;

public static class EnumExtensions
{
    public static string GetDescription(this Enum value, bool needThrowIfEmpty = false, bool nullOnEmpty = false)
    {
        // GetField returns null when ToString does not yield a single member name, such as an
        // undefined numeric value or a combined flags value, and both attribute checks are then
        // skipped.
        var field = value.GetType().GetField(value.ToString());
        
        if (field?.GetCustomAttributes(typeof(DescriptionAsStringAttribute), false) is DescriptionAsStringAttribute[] attributesAsStrings && attributesAsStrings.IsNotEmpty())
        {
            return attributesAsStrings[0].Description;
        }

        // The Description attribute holds a resource key, not the text itself, and the key is
        // looked up in Strings for the current resource culture.
        if (field?.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false) is System.ComponentModel.DescriptionAttribute[] { Length: > 0 } attributes)
        {
            var description = Resources.Strings.ResourceManager.GetString(attributes[0].Description, Resources.Strings.Culture);

            if (description.IsNotEmpty())
            {
                return description;
            }

            if (needThrowIfEmpty)
            {
                throw new ArgumentOutOfRangeException(nameof(value), value, "There is no string for specified description");
            }
        }

        // With nullOnEmpty the result is an empty string, not null. Otherwise the member name,
        // such as "Completed", is returned.
        return nullOnEmpty ? string.Empty : value.ToString();
    }
    
    public static Color? GetColor(this Enum value, bool needTextColor = false, bool needThrowIfEmpty = false, bool needNullIfEmpty = false)
    {
        var field = value.GetType().GetField(value.ToString());
        
        if (field == null)
        {
            return needNullIfEmpty ? null : Color.Transparent;
        }
        
        // TextColor or BgColor of the first attribute is returned. needThrowIfEmpty applies only
        // when the field exists but carries no ColorHexString attribute.
        var attributes = (ColorHexStringAttribute[]) field.GetCustomAttributes(typeof(ColorHexStringAttribute), false);

        if (attributes.Length > 0)
        {
            return needTextColor
                ? attributes[0].TextColor
                : attributes[0].BgColor;
        }

        if (needThrowIfEmpty)
        {
            throw new ArgumentOutOfRangeException(nameof(value), value, "There is no color for specified color hex string");
        }

        return needNullIfEmpty ? null : Color.Transparent;
    }
    
    public static bool IsService(this GoodType goodType)
    {
        return goodType switch
        {
            GoodType.Service => true,
            GoodType.ServiceFull => true,
            GoodType.ServiceTransport => true,
            _ => false,
        };
    }

    /// <summary>
    /// Only Product with a non-empty vendor code gets a catalogue image address, with the code
    /// inserted as a query parameter. Every other case returns an empty string.
    /// </summary>
    public static string GetImagePathByVendorCode(this GoodType goodType, string vendorCode)
    {
        if (vendorCode.IsEmpty())
        {
            return string.Empty;
        }

        if (goodType == GoodType.Product)
        {
            return $"https://catalog.example/p/?POTAMUS_ID={vendorCode}&img=1";
        }

        return string.Empty;
    }
    
    public static OptionCategory GetOptionCategory(this OptionType value)
    {
        var field = value.GetType().GetField(value.ToString());
        
        if (field == null)
        {
            return OptionCategory.None;
        }

        var attribute = (MoreOptionCategoryAttribute[]) field.GetCustomAttributes(typeof(MoreOptionCategoryAttribute), false);

        return attribute.FirstOrDefault()?.OptionCategory ?? OptionCategory.None;
    }

    /// <summary>
    /// Both waiting states map to InProgress, and any value other than the three listed throws.
    /// </summary>
    public static OnlineOrderDocumentStatus ToStatus(this OnlineOrderCvzStatus cvzStatus)
    {
        return cvzStatus switch
        {
            OnlineOrderCvzStatus.WaitingForDeploy => OnlineOrderDocumentStatus.InProgress,
            OnlineOrderCvzStatus.WaitingForAcception => OnlineOrderDocumentStatus.InProgress,
            OnlineOrderCvzStatus.Completed => OnlineOrderDocumentStatus.Completed,
            _ => throw new ArgumentOutOfRangeException(nameof(cvzStatus), cvzStatus, null)
        };
    }
}
