// Stand-in for Microsoft.AppCenter (AppCenter.Start, SetUserId) and Microsoft.AppCenter.Crashes (Crashes.TrackError,
// HasCrashedInLastSessionAsync, GetErrorAttachments, ErrorReport, ErrorAttachmentLog). Nothing is sent anywhere:
// reports go to the log (standard error). A crash (an unhandled exception) is kept in the app's data folder and
// reported at the next start, with the attachments GetErrorAttachments gives for it.
using System.Text.Json;
using Microsoft.Maui.Storage;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        internal static string? UserId { get; private set; }

        /// <summary>
        /// The app secret is ignored in this stub, unlike the real SDK, which uses it to identify
        /// the app to the App Center service; of the services, only Crashes is started here, and
        /// any other type (such as Analytics) is just named in the log.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            Log.Write($"started ({string.Join(", ", services.Select(service => service.Name))})");
            if (services.Contains(typeof(Crashes.Crashes)))
                Crashes.Crashes.Start();
        }

        public static void SetUserId(string userId)
        {
            UserId = userId;
            Log.Write($"user id: {userId}");
        }
    }

    internal static class Log
    {
        public static void Write(string line) => Console.Error.WriteLine($"[AppCenter] {line}");
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        private const string PendingCrashFile = "appcenter-crash.json";
        private static readonly object gate = new();
        private static bool started;
        private static ErrorReport? lastSessionCrashReport;
        private static bool lastSessionCrashSent;
        private static Func<ErrorReport, IEnumerable<ErrorAttachmentLog>>? getErrorAttachments;

        /// <summary>Gives the attachments of the last session's crash report; the report is written once this is set.</summary>
        public static Func<ErrorReport, IEnumerable<ErrorAttachmentLog>>? GetErrorAttachments
        {
            get => getErrorAttachments;
            set
            {
                getErrorAttachments = value;
                SendLastSessionCrash();
            }
        }

        public static Task<bool> HasCrashedInLastSessionAsync() => Task.FromResult(lastSessionCrashReport != null);

        public static void TrackError(Exception exception, IDictionary<string, string>? properties = null, params ErrorAttachmentLog[] attachments)
        {
            var lines = new List<string> { $"error{(AppCenter.UserId is null ? string.Empty : $" (user {AppCenter.UserId})")}: {exception}" };
            if (properties != null)
                lines.AddRange(properties.Select(property => $"  {property.Key} = {property.Value}"));
            lines.AddRange(attachments.Select(attachment => $"  attachment {attachment}"));
            Log.Write(string.Join(System.Environment.NewLine, lines));
        }

        internal static void Start()
        {
            lock (gate)
            {
                if (started)
                    return;
                started = true;
            }

            var path = Path.Combine(FileSystem.AppDataDirectory, PendingCrashFile);
            if (File.Exists(path))
            {
                lastSessionCrashReport = JsonSerializer.Deserialize<ErrorReport>(File.ReadAllText(path));
                File.Delete(path);
                Log.Write($"crash in the last session at {lastSessionCrashReport?.AppErrorTime:O}: {lastSessionCrashReport?.Exception}");
            }

            AppDomain.CurrentDomain.UnhandledException += (_, args) =>
            {
                var report = new ErrorReport { AppErrorTime = DateTimeOffset.Now, Exception = args.ExceptionObject.ToString() };
                File.WriteAllText(Path.Combine(FileSystem.AppDataDirectory, PendingCrashFile), JsonSerializer.Serialize(report));
                Log.Write($"crash: {report.Exception}");
            };

            SendLastSessionCrash();
        }

        private static void SendLastSessionCrash()
        {
            ErrorReport report;
            Func<ErrorReport, IEnumerable<ErrorAttachmentLog>> attachmentsOf;
            lock (gate)
            {
                if (lastSessionCrashReport is null || lastSessionCrashSent || getErrorAttachments is null)
                    return;
                report = lastSessionCrashReport;
                attachmentsOf = getErrorAttachments;
                lastSessionCrashSent = true;
            }

            // As the SDK does, the report is processed in the background.
            Task.Run(() =>
            {
                try
                {
                    var attachments = attachmentsOf(report)?.ToArray() ?? Array.Empty<ErrorAttachmentLog>();
                    Log.Write($"crash report of {report.AppErrorTime:O} sent with {attachments.Length} attachment(s): "
                              + string.Join("; ", attachments.Select(attachment => attachment.ToString())));
                }
                catch (Exception exception)
                {
                    Log.Write($"crash report of {report.AppErrorTime:O}: attachments failed: {exception}");
                }
            });
        }
    }

    public class ErrorReport
    {
        public DateTimeOffset AppErrorTime { get; set; }

        /// <summary>What crashed the app (the exception's text).</summary>
        public string? Exception { get; set; }
    }

    public class ErrorAttachmentLog
    {
        private ErrorAttachmentLog(byte[] data, string fileName, string contentType)
        {
            Data = data;
            FileName = fileName;
            ContentType = contentType;
        }

        public byte[] Data { get; }

        public string FileName { get; }

        public string ContentType { get; }

        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName) =>
            new(System.Text.Encoding.UTF8.GetBytes(text ?? string.Empty), fileName, "text/plain");

        public static ErrorAttachmentLog AttachmentWithBinary(byte[] data, string fileName, string contentType) =>
            new(data ?? Array.Empty<byte>(), fileName, contentType);

        public override string ToString() =>
            ContentType == "text/plain"
                ? $"{FileName} (text): {System.Text.Encoding.UTF8.GetString(Data)}"
                : $"{FileName} ({ContentType}, {Data.Length} bytes)";
    }
}
