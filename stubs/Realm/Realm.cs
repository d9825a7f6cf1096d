// Stand-in for Realm (Realms): Realm (GetInstance, All, Find, Add, Remove, RemoveAll, BeginWrite), Transaction,
// RealmConfiguration (SchemaVersion, MigrationCallback) and Migration (NewRealm). The objects of a realm live in
// memory, shared by every Realm instance of the same file, and are written to that file (JSON, by type name) on
// each commit, so a restart keeps them. A write outside a transaction is committed at once.
using System.Globalization;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Realms.Exceptions;

namespace Realms;

public class RealmConfiguration
{
    public delegate void MigrationCallbackDelegate(Migration migration, ulong oldSchemaVersion);

    /// <summary>
    /// A realm file in the app's data folder. On the phone the app's documents folder lies inside its data folder;
    /// here a path outside FileSystem.AppDataDirectory keeps its file name and goes into that folder.
    /// </summary>
    public RealmConfiguration(string? optionalPath = null)
    {
        var dataDirectory = Path.GetFullPath(FileSystem.AppDataDirectory);
        DatabasePath = string.IsNullOrEmpty(optionalPath) ? Path.Combine(dataDirectory, "default.realm")
            : !Path.IsPathRooted(optionalPath) ? Path.Combine(dataDirectory, optionalPath)
            : Path.GetFullPath(optionalPath).StartsWith(dataDirectory + Path.DirectorySeparatorChar, StringComparison.Ordinal)
                ? Path.GetFullPath(optionalPath)
                : Path.Combine(dataDirectory, Path.GetFileName(optionalPath));
    }

    public string DatabasePath { get; }

    public ulong SchemaVersion { get; set; }

    public MigrationCallbackDelegate? MigrationCallback { get; set; }
}

public class Migration
{
    internal Migration(Realm newRealm) => NewRealm = newRealm;

    /// <summary>The realm with the new schema, in a write transaction while the callback runs.</summary>
    public Realm NewRealm { get; }
}

public sealed class Transaction : IDisposable
{
    private RealmStore? store;

    internal Transaction(RealmStore store) => this.store = store;

    public void Commit()
    {
        var finishing = store ?? throw new InvalidOperationException("The transaction has already been committed or rolled back.");
        store = null;
        finishing.EndWrite(commit: true);
    }

    public void Rollback()
    {
        var finishing = store ?? throw new InvalidOperationException("The transaction has already been committed or rolled back.");
        store = null;
        finishing.EndWrite(commit: false);
    }

    /// <summary>Rolls back a transaction that was not committed.</summary>
    public void Dispose()
    {
        if (store != null)
            Rollback();
    }
}

public sealed class Realm
{
    private readonly RealmStore store;

    private Realm(RealmStore store) => this.store = store;

    public static Realm GetInstance(RealmConfiguration? config = null) =>
        new(RealmStore.Open(config ?? new RealmConfiguration()));

    internal static Realm Over(RealmStore store) => new(store);

    /// <summary>The objects of type T in the store; each query runs over the objects there when it is run.</summary>
    public IQueryable<T> All<T>() where T : RealmObject => store.Objects<T>().AsQueryable();

    public T? Find<T>(long? primaryKey) where T : RealmObject => store.Find<T>(primaryKey);

    public T? Find<T>(string? primaryKey) where T : RealmObject => store.Find<T>(primaryKey);

    public T? Find<T>(Guid? primaryKey) where T : RealmObject => store.Find<T>(primaryKey);

    /// <summary>Adds the object (it becomes managed); with update, an object with the same primary key is replaced.</summary>
    public T Add<T>(T obj, bool update = false) where T : RealmObject
    {
        ArgumentNullException.ThrowIfNull(obj);
        store.Write(() => store.Add(obj, update));
        return obj;
    }

    public void Remove(RealmObject obj)
    {
        ArgumentNullException.ThrowIfNull(obj);
        store.Write(() => store.Remove(obj));
    }

    public void RemoveAll<T>() where T : RealmObject => store.Write(() => store.RemoveAll(typeof(T)));

    public Transaction BeginWrite() => store.BeginWrite();
}

/// <summary>The objects of one realm file: materialized per type on first use, written back on commit.</summary>
internal sealed class RealmStore
{
    private static readonly Dictionary<string, RealmStore> openStores = new();
    private static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
    {
        DateParseHandling = DateParseHandling.DateTimeOffset,
        FloatParseHandling = FloatParseHandling.Decimal,
    });

    private readonly object gate = new();
    private readonly SemaphoreSlim writeLock = new(1, 1);
    private readonly string path;
    private readonly Dictionary<Type, List<RealmObject>> objects = new();
    private Dictionary<string, JArray> stored = new();
    private ulong schemaVersion;
    private int writerThreadId;

    private RealmStore(string path) => this.path = path;

    public static RealmStore Open(RealmConfiguration config)
    {
        lock (openStores)
        {
            if (openStores.TryGetValue(config.DatabasePath, out var open))
            {
                if (open.schemaVersion != config.SchemaVersion)
                    throw new RealmMismatchedConfigException(
                        $"Realm at path '{config.DatabasePath}' already opened with schema version {open.schemaVersion}, asked for {config.SchemaVersion}.");
                return open;
            }

            var store = new RealmStore(config.DatabasePath);
            var existed = store.Load();
            if (!existed)
                store.schemaVersion = config.SchemaVersion;
            else if (store.schemaVersion > config.SchemaVersion)
                throw new RealmMismatchedConfigException(
                    $"Provided schema version {config.SchemaVersion} is less than last set version {store.schemaVersion} of '{config.DatabasePath}'.");
            else if (store.schemaVersion < config.SchemaVersion)
                store.Migrate(config);

            openStores[config.DatabasePath] = store;
            return store;
        }
    }

    public IEnumerable<T> Objects<T>() where T : RealmObject
    {
        // Enumerated anew by each query run: a snapshot of what the store holds at that moment.
        RealmObject[] snapshot;
        lock (gate)
            snapshot = ObjectsOf(typeof(T)).ToArray();
        foreach (var obj in snapshot)
            yield return (T)obj;
    }

    public T? Find<T>(object? primaryKey) where T : RealmObject
    {
        var keyProperty = RealmObject.PrimaryKeyProperty(typeof(T))
                          ?? throw new ArgumentException($"{typeof(T).Name} has no primary key.");
        lock (gate)
            return (T?)ObjectsOf(typeof(T)).FirstOrDefault(obj => KeysEqual(keyProperty.GetValue(obj), primaryKey));
    }

    public Transaction BeginWrite()
    {
        if (writerThreadId == Environment.CurrentManagedThreadId)
            throw new InvalidOperationException("The Realm is already in a write transaction on this thread.");
        writeLock.Wait();
        writerThreadId = Environment.CurrentManagedThreadId;
        return new Transaction(this);
    }

    public void EndWrite(bool commit)
    {
        try
        {
            lock (gate)
            {
                if (commit)
                    Save();
                else
                    Load();
            }
        }
        finally
        {
            writerThreadId = 0;
            writeLock.Release();
        }
    }

    /// <summary>Runs a change inside this thread's write transaction, or as a write of its own, committed at once.</summary>
    public void Write(Action change)
    {
        if (writerThreadId == Environment.CurrentManagedThreadId)
        {
            lock (gate)
                change();
            return;
        }

        var transaction = BeginWrite();
        try
        {
            lock (gate)
                change();
            transaction.Commit();
        }
        finally
        {
            transaction.Dispose();
        }
    }

    public void Add(RealmObject obj, bool update)
    {
        var type = obj.GetType();
        var list = ObjectsOf(type);
        if (obj.Store == this && list.Contains(obj))
            return;

        var keyProperty = RealmObject.PrimaryKeyProperty(type);
        if (keyProperty != null)
        {
            var key = keyProperty.GetValue(obj);
            var index = list.FindIndex(existing => KeysEqual(keyProperty.GetValue(existing), key));
            if (index >= 0)
            {
                if (!update)
                    throw new InvalidOperationException($"A {type.Name} with primary key '{key}' already exists.");

                // The stored object and the added one now stand for the same object: the added one is kept.
                var replaced = list[index];
                obj.CopyValuesTo(replaced);
                replaced.Store = null;
                list[index] = obj;
                obj.Store = this;
                return;
            }
        }

        list.Add(obj);
        obj.Store = this;
    }

    public void Remove(RealmObject obj)
    {
        var type = obj.GetType();
        var list = ObjectsOf(type);
        var index = list.IndexOf(obj);
        if (index < 0 && RealmObject.PrimaryKeyProperty(type) is { } keyProperty)
        {
            // A frozen or copied object: remove the stored one with its primary key.
            var key = keyProperty.GetValue(obj);
            index = list.FindIndex(existing => KeysEqual(keyProperty.GetValue(existing), key));
        }

        if (index < 0)
            throw new ArgumentException($"This {type.Name} is not in the realm.", nameof(obj));

        list[index].Store = null;
        list.RemoveAt(index);
    }

    public void RemoveAll(Type type)
    {
        var list = ObjectsOf(type);
        foreach (var obj in list)
            obj.Store = null;
        list.Clear();
    }

    private void Migrate(RealmConfiguration config)
    {
        var oldSchemaVersion = schemaVersion;
        var transaction = BeginWrite();
        try
        {
            schemaVersion = config.SchemaVersion;
            config.MigrationCallback?.Invoke(new Migration(Realm.Over(this)), oldSchemaVersion);
            transaction.Commit();
        }
        finally
        {
            transaction.Dispose();
        }
    }

    private List<RealmObject> ObjectsOf(Type type)
    {
        if (!objects.TryGetValue(type, out var list))
        {
            list = new List<RealmObject>();
            if (stored.Remove(type.FullName!, out var items))
            {
                foreach (var item in items.OfType<JObject>())
                    list.Add(Materialize(type, item));
            }

            objects[type] = list;
        }

        return list;
    }

    private RealmObject Materialize(Type type, JObject item)
    {
        var obj = (RealmObject)Activator.CreateInstance(type, nonPublic: true)!;
        foreach (var property in RealmObject.PersistedProperties(type))
        {
            if (item.TryGetValue(property.Name, out var value))
                property.SetValue(obj, value.Type == JTokenType.Null ? null : value.ToObject(property.PropertyType, serializer));
        }

        obj.Store = this;
        return obj;
    }

    private static JObject Dematerialize(RealmObject obj)
    {
        var item = new JObject();
        foreach (var property in RealmObject.PersistedProperties(obj.GetType()))
        {
            var value = property.GetValue(obj);
            item[property.Name] = value is null ? JValue.CreateNull() : JToken.FromObject(value, serializer);
        }

        return item;
    }

    private static bool KeysEqual(object? stored, object? key) =>
        stored is long or int or short or byte && key is long or int or short or byte
            ? Convert.ToInt64(stored, CultureInfo.InvariantCulture) == Convert.ToInt64(key, CultureInfo.InvariantCulture)
            : Equals(stored, key);

    /// <summary>Reads the file (if any) again, dropping what is in memory; false if there is no file yet.</summary>
    private bool Load()
    {
        foreach (var obj in objects.Values.SelectMany(list => list))
            obj.Store = null;
        objects.Clear();
        stored = new Dictionary<string, JArray>();
        if (!File.Exists(path))
            return false;

        using var reader = new JsonTextReader(File.OpenText(path));
        var root = serializer.Deserialize<JObject>(reader)!;
        schemaVersion = root.Value<ulong>("schemaVersion");
        foreach (var (typeName, items) in (JObject)root["objects"]!)
            stored[typeName] = (JArray)items!;
        return true;
    }

    private void Save()
    {
        var all = new JObject();
        foreach (var (typeName, items) in stored)
            all[typeName] = items;
        foreach (var (type, list) in objects)
            all[type.FullName!] = new JArray(list.Select(Dematerialize));

        var root = new JObject { ["schemaVersion"] = schemaVersion, ["objects"] = all };
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        var temporary = path + ".tmp";
        File.WriteAllText(temporary, root.ToString(Formatting.Indented));
        File.Move(temporary, path, overwrite: true);
    }
}
