/*
 * Bundles a document's quick actions with an optional composite state.
 */
using Assistant.Data.Entities.Documents.Services.QuickAction;
using System.Collections.Generic;

namespace Assistant.Data.Entities.Documents.Sales;

public class DocumentStateEntity<TActionType>(List<QuickActionEntity<TActionType>> quickActions)
    where TActionType : struct
{
    /// <summary>
    /// Only this constructor sets CompositeStateEntity. The single-argument constructor leaves it
    /// null, so readers must check for null.
    /// </summary>
    public DocumentStateEntity(DocumentCompositeStateEntity compositeStateEntity, List<QuickActionEntity<TActionType>> quickActions)
        : this(quickActions)
    {
        CompositeStateEntity = compositeStateEntity;
    }

    public DocumentCompositeStateEntity? CompositeStateEntity { get; }

    public List<QuickActionEntity<TActionType>> QuickActions { get; } = quickActions;
}
