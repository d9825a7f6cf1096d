/*
 * Turns string dictionaries into notification entities and typed enum values, removes dictionary
 * entries by value, and builds a user-facing warning text from per-product validation results.
 * GetNotificationEntity fills a NotificationDto by reflection through DictionaryToObject and then
 * maps it to an entity. The warning text is assembled section by section in a fixed order, and the
 * validation source picks the wording of each section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Assistant.Data.Dtos.Notifications;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Notifications;
using Assistant.Mappers;
using Assistant.ViewModel.Product.Validation;
using RENRILIO.Extensions;

namespace Assistant.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Keys must match the DTO property names in lower case. A missing or unconvertible key
        /// leaves that property at its default.
        /// </summary>
        public static NotificationEntity GetNotificationEntity(this Dictionary<string, string> notificationData)
        {
            var notificationDto = GetNotificationDto(notificationData);
            return notificationDto == null ? null : notificationDto.Map();
        }
        
        public static bool TryGetEnumValue<TEnum>(this IDictionary<string, string> data, string key, out TEnum value)
            where TEnum : struct, Enum
        {
            // Enum.TryParse accepts member names and numeric strings, so "2" parses even when no
            // member has that value. A missing key and an unparsable string both return false with
            // value set to default.
            if (data.TryGetValue(key, out var stringValue) && 
                Enum.TryParse(stringValue, out TEnum enumValue))
            {
                value = enumValue;
                return true;
            }

            value = default;
            return false;
        }
        
        public static void RemoveByValue<TKey, TValue>(this Dictionary<TKey, TValue> src, TValue value)
        {
            // Matching pairs are collected into a list first because removing from the dictionary
            // while enumerating it would throw. Entries with a null value are never removed, even
            // when value itself is null.
            var keysToRemove = src.Where(kvp => kvp.Value != null && kvp.Value.Equals(value)).ToList();
            foreach (var key in keysToRemove)
            {
                src.Remove(key.Key);
            }
        }
        
        /// <summary>
        /// Returns an empty string when there are no validation results and both flags are false.
        /// Each message is followed by an extra newline, so messages are separated by a blank line,
        /// in the order price change, out of stock, IsEkd, VAT groups, not-for-request.
        /// </summary>
        public static string GetWarningMessageText(
            this IDictionary<long, IList<ProductValidationResultEntity>>? validationResult,
            bool hasDifferentVatGroups,
            bool hasNotForRequestItems,
            ValidationSource validationSource)
        {
            var sb = new StringBuilder();

            if (validationResult.IsNotEmpty() || hasDifferentVatGroups || hasNotForRequestItems)
            {
                // HasFlag is used because a result's ValidationType can combine several flags, so
                // one product can trigger more than one message.
                if (validationResult!.Values.Any(validationResults => validationResults.Any(result => result.ValidationType.HasFlag(ValidationType.PriceChanged))))
                {
                    sb.AppendLine($"{Resources.Strings.PriceWillBeChangedMessageText}{System.Environment.NewLine}");
                }

                if (validationResult.Values.Any(validationResults => validationResults.Any(result => result.ValidationType.HasFlag(ValidationType.OutOfStock))))
                {
                    // For DocumentTypeOrder and any unlisted source the text is empty, but its
                    // line breaks are still appended.
                    var outOfStockText = validationSource switch
                    {
                        ValidationSource.Cart => Resources.Strings.OutOfSockProductInCartMessageText,
                        ValidationSource.DocumentTypeSale => Resources.Strings.OutOfSockProductInDocumentMessageText,
                        ValidationSource.DocumentTypeInvoice => Resources.Strings.OutOfSockProductInInvoiceDocumentMessageText,
                        ValidationSource.DocumentTypeOrder => string.Empty,
                        _ => string.Empty,
                    };
                    sb.AppendLine($"{outOfStockText}{System.Environment.NewLine}");
                }

                if (validationResult.Values.Any(validationResults => validationResults.Any(result => result.ValidationType.HasFlag(ValidationType.IsEkd))))
                {
                    var isEkdText = validationSource switch
                    {
                        ValidationSource.Cart => Resources.Strings.IsEkdProductsInCartMessageText,
                        ValidationSource.DocumentTypeSale => Resources.Strings.IsEkdProductsInDocumentMessageText,
                        ValidationSource.DocumentTypeInvoice => Resources.Strings.IsEkdProductsInDocumentMessageText,
                        ValidationSource.DocumentTypeOrder => Resources.Strings.IsEkdProductsInDocumentMessageText,
                        _ => string.Empty,
                    };
                    sb.AppendLine($"{isEkdText}{System.Environment.NewLine}");
                }

                if (hasDifferentVatGroups)
                {
                    var differentVatTypesForGoodsText = validationSource switch
                    {
                        ValidationSource.Cart => Resources.Strings.DifferentVatTypesInCartMessageText,
                        ValidationSource.DocumentTypeInvoice => Resources.Strings.DifferentVatTypesInDocumentMessageText,
                        _ => string.Empty,
                    };
                    
                    sb.AppendLine($"{differentVatTypesForGoodsText}{System.Environment.NewLine}");
                }

                if (hasNotForRequestItems)
                {
                    var hasNotForRequestItemsText = validationSource switch
                    {
                        ValidationSource.Cart => Resources.Strings.HasNotForRequestItemsInCartMessageText,
                        ValidationSource.DocumentTypeOrder => Resources.Strings.HasNotForRequestItemsInDocumentMessageText,
                        _ => string.Empty,
                    };
                    
                    sb.AppendLine($"{hasNotForRequestItemsText}{System.Environment.NewLine}");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each public property of T is looked up by its lower-cased name, so property Title reads
        /// key "title". Convert.ChangeType converts the string to the property type. A failed
        /// conversion is passed to Handle, that property keeps its default, and the remaining
        /// properties are still filled.
        /// </summary>
        private static T DictionaryToObject<T>(Dictionary<string, string> dictionary) where T : new()
        {
            var result = new T();
            
            foreach (var property in typeof(T).GetProperties())
            {
                if (dictionary.ContainsKey(property.Name.ToLower()))
                {
                    try
                    {
                        var value = Convert.ChangeType(dictionary[property.Name.ToLower()], property.PropertyType);
                        property.SetValue(result, value);
                    }
                    catch (Exception ex)
                    {
                        ex.Handle();
                    }
                }
            }
            
            return result;
        }

        private static NotificationDto GetNotificationDto(Dictionary<string, string> notificationData)
        {
            return DictionaryToObject<NotificationDto>(notificationData); 
        }
    }
}
