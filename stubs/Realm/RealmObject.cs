// Stand-in for Realm (Realms): RealmObject, the schema attributes (PrimaryKey, Indexed, Ignored, Preserve),
// Freeze, RealmSchema.AddDefaultTypes and RealmMismatchedConfigException.
using System.Collections.Concurrent;
using System.Reflection;

namespace Realms
{
    /// <summary>
    /// An object the store keeps. Its persisted properties are its instance properties with a getter and a setter
    /// (public or not) that are not [Ignored]; the one marked [PrimaryKey] identifies it.
    /// </summary>
    public abstract class RealmObject
    {
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> persistedProperties = new();

        /// <summary>The store that manages this object; null while it is unmanaged or frozen.</summary>
        internal RealmStore? Store { get; set; }

        internal static PropertyInfo[] PersistedProperties(Type type) =>
            persistedProperties.GetOrAdd(type, static objectType =>
            {
                var properties = new List<PropertyInfo>();
                for (var declaring = objectType; declaring != null && declaring != typeof(RealmObject); declaring = declaring.BaseType)
                {
                    properties.AddRange(declaring
                        .GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(property => property.CanRead && property.CanWrite
                                           && property.GetIndexParameters().Length == 0
                                           && !property.IsDefined(typeof(IgnoredAttribute))
                                           && properties.All(known => known.Name != property.Name)));
                }

                return properties.ToArray();
            });

        internal static PropertyInfo? PrimaryKeyProperty(Type type) =>
            PersistedProperties(type).FirstOrDefault(property => property.IsDefined(typeof(PrimaryKeyAttribute)));

        internal void CopyValuesTo(RealmObject target)
        {
            foreach (var property in PersistedProperties(GetType()))
                property.SetValue(target, property.GetValue(this));
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IndexedAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IgnoredAttribute : Attribute
    {
    }

    /// <summary>Keeps members from the linker on the phone; nothing to do here.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }

    public static class FrozenObjectsExtensions
    {
        /// <summary>A snapshot of the object: an unmanaged copy of its values that later writes don't change.</summary>
        public static T Freeze<T>(this T realmObject) where T : RealmObject
        {
            var frozen = (T)Activator.CreateInstance(realmObject.GetType(), nonPublic: true)!;
            realmObject.CopyValuesTo(frozen);
            return frozen;
        }
    }
}

namespace Realms.Schema
{
    public static class RealmSchema
    {
        // The schema's object types (the store itself keeps whatever RealmObject types the app adds).
        private static readonly HashSet<Type> defaultTypes = new();

        public static void AddDefaultTypes(IEnumerable<Type> types)
        {
            foreach (var type in types)
            {
                if (!typeof(RealmObject).IsAssignableFrom(type))
                    throw new ArgumentException($"{type.FullName} is not a RealmObject.", nameof(types));
                lock (defaultTypes)
                    defaultTypes.Add(type);
            }
        }
    }
}

namespace Realms.Exceptions
{
    /// <summary>The realm file is open, or was written, with another schema version than the configuration asks for.</summary>
    public class RealmMismatchedConfigException : Exception
    {
        public RealmMismatchedConfigException(string message) : base(message)
        {
        }
    }
}
