/*
 * Realm-persisted default price-tag format, keyed by a Guid and indexed on FormatTypeId;
 * DoNotNotify keeps its properties from raising change notifications.
 */
using System;
using Realms;
using PropertyChanged;

namespace Assistant.Data.Domain;

[Preserve(AllMembers = true)]
public class DefaultPriceTagFormat : RealmObject
{
    [PrimaryKey]
    [DoNotNotify]
    public Guid Id { get; set; }
    
    [Indexed]
    [DoNotNotify]
    public long FormatTypeId { get; set; }

    [DoNotNotify]
    public string Name { get; set; }

    [DoNotNotify]
    public int Quantity { get; set; }
}
