/*
 * Extension methods that read and write the form metadata of a services document. The metadata is
 * a list of categories holding sections, and the sections hold properties with a name, value,
 * scopes and visibility. FillMetaData copies fields of a ServicesDocumentEntity into the
 * properties whose names match, expands the lifting section from the delivery's lift flag, and
 * then calls UpdateMetaDataToConditions so that visibility follows the category conditions for the
 * new values. Lookups go through GetProperty, which matches names ignoring case and filters by
 * scope; UpdateProperty and the name and phone helpers build on it. Properties are changed in
 * place on the objects passed in.
 */
using RENRILIO.Extensions;

namespace Assistant.Extensions;

using System.Collections.Immutable;

using Data;
using Data.Entities.Documents.Services;
using Data.Entities.Documents.Services.Metadata;
using Data.Entities.Crm.ClientForm.Fields;
using Data.Enums.Services;

public static class ServiceDocumentsExtensions
{
    /// <summary>
    /// Builds the label shown for a property. A null Required counts as not required, so only an
    /// explicit true appends " *", e.g. "Floor" becomes "Floor *".
    /// </summary>
    public static string GetTitle(this SectionPropertyEntity propertyEntity)
    {
        if (propertyEntity.Required.GetValueOrDefault())
        {
            return propertyEntity.Label + " *";
        }

        return propertyEntity.Label;
    }

    /// <summary>
    /// Maps Show to Hide and Hide to Show. Any other action, including None, gives None, which the
    /// visibility code below ignores rather than counting as a vote.
    /// </summary>
    public static ConditionAction RevertDoAction(this ConditionAction doAction)
    {
        return doAction switch
        {
            ConditionAction.Show => ConditionAction.Hide,
            ConditionAction.Hide => ConditionAction.Show,
            _ => ConditionAction.None
        };
    }

    /// <summary>
    /// Compares the field's string form with IfValue using case-sensitive string equality and
    /// returns DoAction on a match, otherwise its reverse. Example: IfValue "True" and DoAction
    /// Show give Show for a true field and Hide for a false one; a null field becomes an empty
    /// string and matches only an empty IfValue.
    /// </summary>
    public static ConditionAction Equal(this CategoryConditionEntity condition, object fieldValue)
    {
        if (ValueToString(fieldValue) == condition.IfValue)
        {
            return condition.DoAction;
        }

        return condition.DoAction.RevertDoAction();
    }

    /// <summary>
    /// Walks each category's sections that carry the scope, then their properties that also carry
    /// it, and returns the first property whose name equals key ignoring case, in category, section
    /// and property order. A null list gives null. The default scope is Calc, so a property outside
    /// Calc is not found unless another scope is passed.
    /// </summary>
    public static SectionPropertyEntity? GetProperty(this IImmutableList<CategoryEntity>? categoryEntities, string key, ServicesScope scope = ServicesScope.Calc)
    {
        if (categoryEntities == null)
        {
            return null;
        }

        return categoryEntities
            .SelectMany(categoryEntity => categoryEntity.Sections)
            .Where(s => s.Scopes.Contains(scope))
            .SelectMany(s => s.Properties)
            .Where(p => p.Scopes.Contains(scope))
            .FirstOrDefault(property => string.Equals(property.Name, key, StringComparison.InvariantCultureIgnoreCase));
    }

    /// <summary>
    /// Wraps the single category in a one-item list so the same scope and name rules apply,
    /// including the section scope check.
    /// </summary>
    public static SectionPropertyEntity? GetProperty(this CategoryEntity categoryEntity, string key, ServicesScope scope = ServicesScope.Calc)
    {
        return new[] { categoryEntity }.ToImmutableList().GetProperty(key, scope);
    }

    /// <summary>
    /// Unlike the category overloads, this does not check the section's own scopes, only each
    /// property's scopes.
    /// </summary>
    public static SectionPropertyEntity? GetProperty(this CategorySectionEntity categorySectionEntity, string key, ServicesScope scope = ServicesScope.Calc)
    {
        return categorySectionEntity.Properties
            .Where(p => p.Scopes.Contains(scope))
            .FirstOrDefault(property => string.Equals(property.Name, key, StringComparison.InvariantCultureIgnoreCase));
    }

    /// <summary>
    /// Looks the property up with the default Calc scope, and an unknown key is ignored without
    /// error. The value is always overwritten, even with null, while Disabled changes only when
    /// isDisabled is given.
    /// </summary>
    public static void UpdateProperty(this IImmutableList<CategoryEntity> categoryEntities, object? propertyValue, string key, bool? isDisabled = null)
    {
        var property = categoryEntities.GetProperty(key);
        if (property == null)
        {
            return;
        }

        property.Value = propertyValue;
        property.Disabled = isDisabled ?? property.Disabled;
    }

    /// <summary>
    /// Here isDisabled is a plain bool defaulting to false, so a call without it sets Disabled to
    /// false. The list overload instead keeps the current Disabled when the argument is omitted.
    /// </summary>
    public static void UpdateProperty(this CategoryEntity categoryEntity, object? propertyValue, string key, bool isDisabled = false)
    {
        new[] { categoryEntity }.ToImmutableList().UpdateProperty(propertyValue, key, isDisabled);
    }

    /// <summary>
    /// Treats a null, empty or whitespace value as no selection. Otherwise it compares each
    /// option's Id as a string with the value as a string, so a numeric 5 and a string "5" pick the
    /// same option; no match gives null.
    /// </summary>
    public static SectionPropertyValueEntity? GetSelectedValueFromPropertyValues(this SectionPropertyEntity sectionPropertyEntity)
    {
        if (sectionPropertyEntity?.Value == null || string.IsNullOrWhiteSpace(sectionPropertyEntity.Value.ToString()))
        {
            return null;
        }

        return sectionPropertyEntity.Values.FirstOrDefault(x => x.Id.ToString() == sectionPropertyEntity.Value.ToString());
    }

    /// <summary>
    /// Only a section named "lifting" (any case) whose IsExpanded is exactly true gives
    /// DeliveryAndLifting. A null list, a missing section or a collapsed one gives Delivery.
    /// </summary>
    public static DeliveryKind GetDeliveryKind(this IImmutableList<CategorySectionEntity>? sectionEntities)
    {
        return sectionEntities?.FirstOrDefault(section => string.Equals(section.Name, "lifting", StringComparison.InvariantCultureIgnoreCase))?.IsExpanded is true
            ? DeliveryKind.DeliveryAndLifting
            : DeliveryKind.Delivery;
    }

    public static void FillMetaData(this IImmutableList<CategoryEntity> metadata, ServicesDocumentEntity servicesDocumentEntity)
    {
        // properties is a lazy query over the metadata, enumerated when the ForEach below walks
        // it.
        var properties = metadata.SelectMany(s => s.Sections)
            .SelectMany(s => s.Properties);

        var liftingSection = metadata
            .SelectMany(c => c.Sections)
            .FirstOrDefault(section => string.Equals(section.Name, "lifting", StringComparison.InvariantCultureIgnoreCase));

        // The lifting section's expansion mirrors the delivery's lift flag, which GetDeliveryKind
        // later reads back from the same section.
        if (liftingSection != null)
        {
            liftingSection.IsExpanded = servicesDocumentEntity.Delivery.HasLift;
        }

        properties.ForEach(property =>
        {
            // Names are matched exactly and case-sensitively, unlike GetProperty. A property whose
            // name matches no case keeps its current value.
            switch (property.Name)
            {
                case "agentId":
                    property.Value = servicesDocumentEntity?.Agent?.PotamusAgentId;
                    break;
                case "CustomerSurname":
                    property.Value = servicesDocumentEntity.Customer?.Surname;
                    break;
                case "CustomerName":
                    property.Value = servicesDocumentEntity.Customer?.Name;
                    break;
                case "CustomerPatronymic":
                    property.Value = servicesDocumentEntity.Customer?.Patronymic;
                    break;
                case "CustomerPhoneNumberFirst":
                    property.Value = servicesDocumentEntity.Customer?.PhoneNumberFirst;
                    break;
                case "CustomerPhoneNumberSecond":
                    property.Value = servicesDocumentEntity.Customer?.PhoneNumberSecond;
                    break;
                case "ReceiverSurname":
                    property.Value = servicesDocumentEntity.Receiver?.Surname;
                    break;
                case "ReceiverName":
                    property.Value = servicesDocumentEntity.Receiver?.Name;
                    break;
                case "ReceiverPatronymic":
                    property.Value = servicesDocumentEntity.Receiver?.Patronymic;
                    break;
                case "ReceiverPhoneNumberFirst":
                    property.Value = servicesDocumentEntity.Receiver?.PhoneNumberFirst;
                    break;
                case "ReceiverPhoneNumberSecond":
                    property.Value = servicesDocumentEntity.Receiver?.PhoneNumberSecond;
                    break;
                case "customerAndReceiverDataMatch":
                    property.Value = servicesDocumentEntity.CustomerAndReceiverDataMatch;
                    break;
                // The settlement and street properties also get the current id and name pair
                // appended to their option list, so the selected id has a label to show. Each call
                // appends one more entry.
                case "SettlementId":
                    property.Value = servicesDocumentEntity.Delivery.Address.SettlementId;
                    property.Values.Add(new SectionPropertyValueEntity(
                            servicesDocumentEntity.Delivery.Address.SettlementId,
                            servicesDocumentEntity.Delivery.Address.SettlementName
                        )
                    );
                    break;
                case "StreetId":
                    property.Value = servicesDocumentEntity.Delivery.Address.StreetId;
                    property.Values.Add(new SectionPropertyValueEntity(
                            servicesDocumentEntity.Delivery.Address.StreetId,
                            servicesDocumentEntity.Delivery.Address.StreetName
                        )
                    );
                    break;
                case "Building":
                    property.Value = servicesDocumentEntity.Delivery.Address.HouseNumber;
                    break;
                case "Entrance":
                    property.Value = servicesDocumentEntity.Delivery.Address.Entrance;
                    break;
                case "Corps":
                    property.Value = servicesDocumentEntity.Delivery.Address.Corps;
                    break;
                case "featuresOfTravel":
                    property.Value = servicesDocumentEntity.Delivery.Address.FeaturesOfRravel;
                    break;
                case "Floor":
                    property.Value = servicesDocumentEntity.Delivery.Floor;
                    break;
                case "Apartment":
                    property.Value = servicesDocumentEntity.Delivery.Apartment;
                    break;
                // A missing or zero lift type keeps the property's current value; only a non-zero
                // id overwrites it. Example: LiftTypeId 0 leaves the existing value, and
                // LiftTypeId 2 sets it to 2.
                case "LiftTypeId":
                    var liftTypeIdValue = servicesDocumentEntity.Delivery.LiftTypeId;
                    property.Value = liftTypeIdValue.HasValue && liftTypeIdValue.GetValueOrDefault() != 0 ? liftTypeIdValue : property.Value;
                    break;
                case "intercomCode":
                    property.Value = servicesDocumentEntity.Delivery.Address.Code;
                    break;
                case "DeliveryTypeId":
                    property.Value = servicesDocumentEntity.Delivery.DateAndTypeOfDelivery.TypeID;
                    break;
                case "IsOpenDate":
                    property.Value = servicesDocumentEntity.Delivery.DateAndTypeOfDelivery.IsOpenDate;
                    break;
                // The date is stored as a string in "yyyy-MM-dd" form, and a null date gives null.
                case "Date":
                    property.Value =
                        servicesDocumentEntity.Delivery.DateAndTypeOfDelivery.Date?.ToString("yyyy-MM-dd");
                    break;
                // The time is set only when both ends are present, as a range formatted "HH:mm".
                // If either end is missing, the value is cleared.
                case "Time":
                    var timeFrom = servicesDocumentEntity.Delivery.DateAndTypeOfDelivery.DeliveryTimeFrom;
                    var timeTo = servicesDocumentEntity.Delivery.DateAndTypeOfDelivery.DeliveryTimeTo;

                    if (timeFrom.HasValue && timeTo.HasValue)
                    {
                        var dateTimeOffsetRange = new DateTimeOffsetRange(timeFrom.Value, timeTo.Value, "HH:mm");

                        property.Value = dateTimeOffsetRange;
                    }
                    else
                    {
                        property.Value = null;
                    }

                    break;
                case "PaymentTypeId":
                    property.Value = servicesDocumentEntity.Payment.PaymentTypeId;
                    break;
                case "Payment":
                    property.Value = servicesDocumentEntity.Payment.PaymentDetails;
                    break;
                case "Cost":
                    property.Value = servicesDocumentEntity.Payment.Cost;
                    break;
                case "quantity":
                    property.Value = servicesDocumentEntity.Payment.Quantity;
                    break;
                case "Discount":
                    property.Value = servicesDocumentEntity.Payment.Discount;
                    break;
                case "TotalSum":
                    property.Value = servicesDocumentEntity.Payment.ToPay;
                    break;
                case "servicePaymentTypeId":
                    property.Value = servicesDocumentEntity.Payment.ServicePaymentTypeId;
                    break;
                case "servicePaymentMethodId":
                    property.Value = servicesDocumentEntity.Payment.ServicePaymentMethodId;
                    break;
            }
        });
        
        // Runs after every value is written, because the conditions read the property values set
        // above.
        metadata.UpdateMetaDataToConditions();
    }

    /// <summary>
    /// Recomputes the visibility of each section, and of each property in it, for every category
    /// that has conditions. Each condition names a trigger field (IfFieldCode), a target
    /// (DoFieldCode, matched by exact name against a section or property), the value to compare and
    /// an action.
    /// </summary>
    public static void UpdateMetaDataToConditions(this IImmutableList<CategoryEntity> metadata)
    {
        foreach (var metadataCategory in metadata)
        {
            foreach (var categorySection in metadataCategory.Sections)
            {
                // Because this check sits inside the section loop, a category without conditions
                // leaves the visibility of all its sections and properties unchanged.
                if (metadataCategory.Conditions.IsEmpty())
                {
                    continue;
                }

                var conditionCodes = metadataCategory.Conditions.Select(condition => condition.IfFieldCode)
                    .ToList();

                // Trigger fields are gathered from all sections of the category, not only the
                // current one, and matched by exact name.
                List<SectionPropertyEntity> formFields = metadataCategory.Sections
                    .SelectMany(x => x.Properties)
                    .Where(x => conditionCodes.Contains(x.Name))
                    .ToList();

                if (formFields.IsEmpty())
                {
                    continue;
                }

                List<ConditionItemEntity> fieldItems = formFields
                    .Select(formField => new ConditionItemEntity(formField.Name, formField.Value))
                    .ToList();

                var actions = new List<ConditionAction>();

                // For each trigger field, only the first condition that targets this section from
                // that trigger is evaluated.
                fieldItems.ForEach(fieldItem =>
                {
                    var condition =
                        metadataCategory.Conditions.Where(condition => condition.DoFieldCode == categorySection.Name)
                            .FirstOrDefault(x => x.IfFieldCode == fieldItem.Code);

                    if (condition == null)
                    {
                        return;
                    }

                    var action = Equal(condition, fieldItem.Value);
                    if (action != ConditionAction.None)
                    {
                        actions.Add(action);
                    }
                });
                
                // A section is visible only when every collected action is Show. With no matching
                // conditions the list is empty and All returns true, so the section shows.
                // Example: one trigger gives Show and another gives Hide, so the section is
                // hidden.
                categorySection.IsVisible = actions.All(action => action == ConditionAction.Show);
                
                foreach (var categorySectionProperty in categorySection.Properties)
                {
                    // The shared actions list is cleared so that the section's votes, or the
                    // previous property's votes, do not carry into this property's result.
                    actions.Clear();
                    fieldItems.ForEach(fieldItem =>
                    {
                        var condition =
                            metadataCategory.Conditions.Where(condition => condition.DoFieldCode == categorySectionProperty.Name)
                                .FirstOrDefault(x => x.IfFieldCode == fieldItem.Code);

                        if (condition == null)
                        {
                            return;
                        }

                        var action = Equal(condition, fieldItem.Value);
                        if (action != ConditionAction.None)
                        {
                            actions.Add(action);
                        }
                    });
                    
                    
                    // Uses the same rule as the section, so an empty list means visible. A
                    // property's visibility is computed on its own and does not depend on its
                    // section's.
                    categorySectionProperty.IsVisible = actions.All(action => action == ConditionAction.Show);
                }

            }
        }
    }

    /// <summary>
    /// Joins surname, name and patronymic with single spaces, using the default Calc scope. A
    /// missing property or null value becomes empty, so with no data the result is two spaces, and
    /// a missing middle part leaves a double space.
    /// </summary>
    public static string GetCustomerName(this CategoryEntity categoryEntity)
    {
        var lastName = categoryEntity.GetProperty("CustomerSurname")!;
        var firstName = categoryEntity.GetProperty("CustomerName")!;
        var patronymic = categoryEntity.GetProperty("CustomerPatronymic")!;
        
        return $"{lastName?.Value ?? string.Empty} {firstName?.Value ?? string.Empty} {patronymic?.Value ?? string.Empty}";
    }
 
    /// <summary>
    /// The receiver name is the customer's only when the match flag holds the boolean true. Any
    /// other value, including the string "true", uses the receiver fields.
    /// </summary>
    public static string GetReceiverName(this CategoryEntity categoryEntity)
    {
        if (categoryEntity.GetProperty("customerAndReceiverDataMatch")?.Value is true)
        {
            return categoryEntity.GetCustomerName();
        }
        
        var lastName = categoryEntity.GetProperty("ReceiverSurname")!;
        var firstName = categoryEntity.GetProperty("ReceiverName")!;
        var patronymic = categoryEntity.GetProperty("ReceiverPatronymic")!;
        
        return $"{lastName?.Value ?? string.Empty} {firstName?.Value ?? string.Empty} {patronymic?.Value ?? string.Empty}";
    }

    public static string GetCustomerPhones(this CategoryEntity categoryEntity)
    {
        var firstNumber = categoryEntity.GetProperty("CustomerPhoneNumberFirst");
        var secondNumber = categoryEntity.GetProperty("CustomerPhoneNumberSecond");
        
        return GetPhonesString(firstNumber, secondNumber);
    }
    
    /// <summary>
    /// Uses the same match rule as GetReceiverName: only a boolean true falls back to the
    /// customer's phones.
    /// </summary>
    public static string GetRecipientPhones(this CategoryEntity categoryEntity)
    {
        var isDataMatched = categoryEntity.GetProperty("customerAndReceiverDataMatch")?.Value;
        if (isDataMatched is true)
        {
            return categoryEntity.GetCustomerPhones();
        }
        
        var firstNumber = categoryEntity.GetProperty("ReceiverPhoneNumberFirst");
        var secondNumber = categoryEntity.GetProperty("ReceiverPhoneNumberSecond");
        
        return GetPhonesString(firstNumber, secondNumber);
    }

    /// <summary>
    /// Keeps each phone whose value as a string is not blank and joins the kept ones with "; ".
    /// Example: "123" and "456" give "123; 456", only the second gives "456", and neither gives an
    /// empty string.
    /// </summary>
    private static string GetPhonesString(SectionPropertyEntity? firstPhone, SectionPropertyEntity? secondPhone)
    {
        var values = new List<string>();
        
        if (firstPhone is { Value: not null } && !string.IsNullOrWhiteSpace(firstPhone.Value.ToString()))
        {
            values.Add(firstPhone.Value.ToString()!);
        }

        if (secondPhone is { Value: not null } && !string.IsNullOrWhiteSpace(secondPhone.Value.ToString()))
        {
            values.Add(secondPhone.Value.ToString()!);
        }

        var result = string.Join("; ", values.Where(x => !string.IsNullOrWhiteSpace(x)));
        if (!string.IsNullOrWhiteSpace(result))
        {
            return result;
        }
        
        return string.Empty;
    }

    /// <summary>
    /// Returns true when any of weight, width, length or height is exactly zero. Negative values do
    /// not count as empty.
    /// </summary>
    public static bool GetHasEmptyWdcProperties(this ServicesWdcEntity entity)
    {
        return entity.WeightGrossKg == 0 ||
               entity.Width == 0 ||
               entity.Length == 0 ||
               entity.Height == 0;
    }

    /// <summary>
    /// Booleans become "True" and "False", the same text bool.ToString produces, so IfValue must
    /// use that capitalisation. Other values use their ToString, and null gives an empty string.
    /// </summary>
    private static string ValueToString(object? field)
    {
        if (field is true)
        {
            return "True";
        }

        if (field is false)
        {
            return "False";
        }

        return field?.ToString() ?? string.Empty;
    }
}
