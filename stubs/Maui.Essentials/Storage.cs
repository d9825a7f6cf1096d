// Stand-in for Microsoft.Maui.Essentials (Microsoft.Maui.Storage): FileSystem.AppDataDirectory, Preferences,
// SecureStorage and FileResult. Values are kept in JSON files under the app's data folder, so a restart keeps them.
using System.Globalization;
using System.Text.Json;

namespace Microsoft.Maui.Storage;

public static class FileSystem
{
    /// <summary>The variable that, when set, names the app's data folder (tests and several app instances use it).</summary>
    public const string DataDirectoryVariable = "ASSISTANT_DATA_DIR";

    /// <summary>The app's data folder: $ASSISTANT_DATA_DIR, else LocalApplicationData/Assistant. Created on first use.</summary>
    public static string AppDataDirectory
    {
        get
        {
            var directory = Environment.GetEnvironmentVariable(DataDirectoryVariable);
            if (string.IsNullOrWhiteSpace(directory))
            {
                directory = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                    "Assistant");
            }

            Directory.CreateDirectory(directory);
            return directory;
        }
    }
}

public static class Preferences
{
    private static readonly KeyValueFile store = new("preferences.json", ownerOnly: false);

    public static bool ContainsKey(string key) => store.TryGet(key, out _);

    public static void Remove(string key) => store.Remove(key);

    public static void Clear() => store.Clear();

    public static string? Get(string key, string? defaultValue) =>
        store.TryGet(key, out var value) ? value : defaultValue;

    /// <summary>
    /// Unlike MAUI, which throws NotSupportedException for a type it cannot store, this stub parses
    /// any type the converter below handles (Guid, enums, any IConvertible) from the stored
    /// invariant text, and gives the default when that text does not parse.
    /// </summary>
    public static T Get<T>(string key, T defaultValue) =>
        store.TryGet(key, out var value) && KeyValueFile.TryParse(value, out T parsed) ? parsed : defaultValue;

    /// <summary>
    /// Any non-null value is stored here as invariant text, where MAUI throws NotSupportedException
    /// for an unsupported type.
    /// </summary>
    public static void Set<T>(string key, T value)
    {
        if (value is null)
            store.Remove(key);
        else
            store.Set(key, KeyValueFile.Format(value));
    }
}

/// <summary>
/// GetAsync and SetAsync accept any key in this stub, where MAUI's SecureStorage throws
/// ArgumentNullException for a null or blank key.
/// </summary>
public static class SecureStorage
{
    // The phone keeps these in its key store; here they live in a file only the user running the app can read.
    private static readonly KeyValueFile store = new("securestorage.json", ownerOnly: true);

    public static Task<string?> GetAsync(string key) =>
        Task.FromResult(store.TryGet(key, out var value) ? value : null);

    public static Task SetAsync(string key, string value)
    {
        ArgumentNullException.ThrowIfNull(value);
        store.Set(key, value);
        return Task.CompletedTask;
    }

    public static bool Remove(string key) => store.Remove(key);

    public static void RemoveAll() => store.Clear();
}

/// <summary>A file picked or made by the device (e.g. a photo).</summary>
public class FileResult
{
    public FileResult(string fullPath)
    {
        FullPath = fullPath;
        FileName = Path.GetFileName(fullPath);
    }

    public string FullPath { get; }

    public string FileName { get; set; }

    public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
}

/// <summary>A string-to-string map kept in one JSON file of the app's data folder, re-read when the folder changes.</summary>
internal sealed class KeyValueFile(string fileName, bool ownerOnly)
{
    private readonly object gate = new();
    private string? loadedPath;
    private Dictionary<string, string> values = new();

    public bool TryGet(string key, out string value)
    {
        lock (gate)
            return Load().TryGetValue(key, out value!);
    }

    public void Set(string key, string value)
    {
        lock (gate)
        {
            Load()[key] = value;
            Save();
        }
    }

    public bool Remove(string key)
    {
        lock (gate)
        {
            var removed = Load().Remove(key);
            if (removed)
                Save();
            return removed;
        }
    }

    public void Clear()
    {
        lock (gate)
        {
            Load().Clear();
            Save();
        }
    }

    public static string Format(object value) => value switch
    {
        DateTime dateTime => dateTime.ToString("O", CultureInfo.InvariantCulture),
        DateTimeOffset dateTimeOffset => dateTimeOffset.ToString("O", CultureInfo.InvariantCulture),
        IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString() ?? string.Empty,
    };

    public static bool TryParse<T>(string text, out T value)
    {
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        try
        {
            object parsed = type == typeof(string) ? text
                : type == typeof(DateTime) ? DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                : type == typeof(DateTimeOffset) ? DateTimeOffset.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                : type == typeof(Guid) ? Guid.Parse(text)
                : type.IsEnum ? Enum.Parse(type, text)
                : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            value = (T)parsed;
            return true;
        }
        catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException or ArgumentException)
        {
            value = default!;
            return false;
        }
    }

    private string FilePath => Path.Combine(FileSystem.AppDataDirectory, fileName);

    private Dictionary<string, string> Load()
    {
        var path = FilePath;
        if (path != loadedPath)
        {
            values = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new()
                : new();
            loadedPath = path;
        }

        return values;
    }

    private void Save()
    {
        var path = loadedPath!;
        var temporary = path + ".tmp";
        File.WriteAllText(temporary, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
        if (ownerOnly && !OperatingSystem.IsWindows())
            File.SetUnixFileMode(temporary, UnixFileMode.UserRead | UnixFileMode.UserWrite);
        File.Move(temporary, path, overwrite: true);
    }
}
