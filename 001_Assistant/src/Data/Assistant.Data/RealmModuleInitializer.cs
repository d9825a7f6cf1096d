/*
 * Registers the listed model classes as Realm's default schema types when the module loads.
 * [Preserve] keeps Initialize from being stripped when the app is linked. Changing the array
 * changes which classes the database schema contains.
 */
using System.Runtime.CompilerServices;
using Assistant.Data.Domain;
using Realms;

internal class RealmModuleInitializer
{
    [Preserve]
    public static void Initialize()
    {
        Realms.Schema.RealmSchema.AddDefaultTypes(new[] { // newly found types added as defaults
						typeof(DefaultPriceTagFormat),
						typeof(MutablePriceTag),
						typeof(MutablePriceTagFormat),
						typeof(MutableProduct),
						typeof(ProductUnit),
        });
    }
}
