// Stand-in for Serilog.Sinks.Xamarin (the AndroidLog sink): log events go to the Android log (Android.Util.Log).
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Sinks.Xamarin;

namespace Serilog
{
    public static class LoggerConfigurationXamarinExtensions
    {
        /// <summary>
        /// Takes only a minimum level, unlike Serilog.Sinks.Xamarin's AndroidLog, which also takes
        /// an output template and a format provider.
        /// </summary>
        public static LoggerConfiguration AndroidLog(this LoggerSinkConfiguration sinkConfiguration, LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose) =>
            sinkConfiguration.Sink(new AndroidLogSink(), restrictedToMinimumLevel);
    }
}

namespace Serilog.Sinks.Xamarin
{
    sealed class AndroidLogSink : ILogEventSink
    {
        public void Emit(LogEvent logEvent)
        {
            var tag = logEvent.Properties.TryGetValue("SourceContext", out var source) ? source.ToString().Trim('"') : "Serilog";
            var message = logEvent.RenderMessage() + (logEvent.Exception != null ? Environment.NewLine + logEvent.Exception : "");
            switch (logEvent.Level)
            {
                case LogEventLevel.Verbose: Android.Util.Log.Verbose(tag, message); break;
                case LogEventLevel.Debug: Android.Util.Log.Debug(tag, message); break;
                case LogEventLevel.Information: Android.Util.Log.Info(tag, message); break;
                case LogEventLevel.Warning: Android.Util.Log.Warn(tag, message); break;
                default: Android.Util.Log.Error(tag, message); break;
            }
        }
    }
}
