/*
 * Static logging facade over Serilog that also packages per-process log files for App Center crash
 * and error reports. The level-specific methods attach the caller type as context. The Trace
 * overloads build a message from the calling member's name and key-value pairs, then log it at
 * Debug level. Log files are named by process id; the attachment methods zip the relevant file
 * into memory under a shared lock and, on failure, fall back to a text attachment describing the
 * error. Crash reports use the id popped from the session manager and delete that log afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using RENRILIO.Application;
using RENRILIO.Common;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.IoC.Abstract;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Logging;
using Serilog;

namespace RENRILIO.Reporting;

public static class RenrilioLogger
{
	private const string CompressedLogsFileName = "logs.zip";
	private const string CompressedLogsContentType = "application/x-zip-compressed";
	/// <summary>
	/// Filled with a process id, so 1234 gives Logs_1234.txt in the documents folder.
	/// </summary>
	private const string LogsFileNamePattern = "Logs_{0}.txt";
	private const string InternalErrorFileName = "Internal Error.txt";

	private static readonly string LogsFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
	/// <summary>
	/// Serialises zipping and deleting of log files. Monitor locks are re-entrant, so the nested
	/// locks in ProduceCompressedFile and SaveFile on one thread do not deadlock.
	/// </summary>
	private static readonly object LogsFileLock = new();
	private static ISessionManager _sessionManager;
	/// <summary>
	/// Resolved from the container on first use and cached afterwards.
	/// </summary>
	private static ISessionManager SessionManager =>
		_sessionManager ??= BaseCompositionRoot.Container.Resolve<ISessionManager>();

	public static void Log<TType>(LogLevel logLevel, string message, Exception exception = null,
		params object[] formatParameters)
	{
		Log(logLevel, typeof(TType), message, exception, formatParameters);
	}

	public static void Log(LogLevel logLevel, Type callerType, string message, Exception exception = null,
		params object[] formatParameters)
	{
		// Any failure, whether from dispatch or from the logger, is swallowed here, so this method
		// does not pass exceptions to its caller.
		try
		{
			// An unlisted level goes to ThrowThenHandle<Action>, whose return value becomes the
			// action; the null-conditional invoke tolerates a null result.
			var action = logLevel switch
			{
				LogLevel.Trace => () => Trace(callerType, message, exception, formatParameters),
				LogLevel.Debug => () => Debug(callerType, message, exception, formatParameters),
				LogLevel.Information => () => Info(callerType, message, exception, formatParameters),
				LogLevel.Warning => () => Warn(callerType, message, exception, formatParameters),
				LogLevel.Error => () => Error(callerType, message, exception, formatParameters),
				LogLevel.Critical => () => Fatal(callerType, message, exception, formatParameters),
				_ => new ArgumentOutOfRangeException(nameof(logLevel), logLevel, null).ThrowThenHandle<Action>()
			};
			action?.Invoke();
		} catch (Exception)
		{
		}
	}

	public static void Debug<TType>(string message, Exception exception = null, params object[] formatParameters)
	{
		Debug(typeof(TType), message, exception, formatParameters);
	}

	public static void Debug(Type type, string message, Exception exception = null, params object[] formatParameters)
	{
		Serilog.Log.ForContext(type)?.Debug(exception, message, formatParameters);
	}

	public static void Error<TType>(string message, Exception exception = null, params object[] formatParameters)
	{
		Error(typeof(TType), message, exception, formatParameters);
	}

	public static void Error(Type type, string message, Exception exception = null, params object[] formatParameters)
	{
		Serilog.Log.ForContext(type)?.Error(exception, message, formatParameters);
	}

	public static void Fatal<TType>(string message, Exception exception = null, params object[] formatParameters)
	{
		Fatal(typeof(TType), message, exception, formatParameters);
	}

	public static void Fatal(Type type, string message, Exception exception = null, params object[] formatParameters)
	{
		Serilog.Log.ForContext(type)?.Fatal(exception, message, formatParameters);
	}

	public static void Info<TType>(string message, Exception exception = null, params object[] formatParameters)
	{
		Info(typeof(TType), message, exception, formatParameters);
	}

	public static void Info(Type type, string message, Exception exception = null, params object[] formatParameters)
	{
		Serilog.Log.ForContext(type)?.Information(exception, message, formatParameters);
	}

	/// <summary>
	/// Resolves to the string-message overload, so the logged message is just the caller's member
	/// name.
	/// </summary>
	public static void Trace<TType>([CallerMemberName] string memberName = "") =>
		Trace(typeof(TType), memberName);

	public static void Trace(Type callerType, HandledException handledException = null,
		[CallerMemberName] string memberName = "")
	{
		Trace(callerType, memberName, handledException);
	}

	public static void Trace<TType>((string, string) parameters, HandledException handledException = null,
		[CallerMemberName] string memberName = "")
	{
		Trace(typeof(TType), parameters, handledException, memberName);
	}

	public static void Trace<TType>((string, string) parameter, (string, string) secondParameter,
		(string, string)? thirdParameter = null, [CallerMemberName] string memberName = "")
	{
		// Builds an array of two or three pairs, depending on whether thirdParameter was supplied.
		var parameters = thirdParameter.HasValue
			? new[] { parameter, secondParameter, thirdParameter.Value }
			: new[] { parameter, secondParameter };
		Trace(typeof(TType), parameters, null, memberName);
	}

	public static void Trace(Type callerType, (string, string) parameter, HandledException handledException = null,
		[CallerMemberName] string memberName = "")
	{
		// The member name is placed before the pair's debug text, so a call from Foo logs "Foo"
		// followed by the ToDebugString output.
		Trace(callerType, memberName + parameter.ToDebugString(), handledException);
	}

	public static void Trace<TType>(IEnumerable<(string, string)> parameters, HandledException handledException = null,
		[CallerMemberName] string memberName = "")
	{
		Trace(typeof(TType), parameters, handledException, memberName);
	}

	public static void Trace(Type callerType, IEnumerable<(string, string)> parameters,
		HandledException handledException, [CallerMemberName] string memberName = "")
	{
		Trace(callerType, memberName + parameters.ToDebugString(), handledException);
	}

	public static void Trace(Type type, string message, Exception exception = null, params object[] formatParameters)
	{
		// Trace entries are written at Serilog's Debug level, the same level that Debug uses.
		Serilog.Log.ForContext(type)?.Debug(exception, message, formatParameters);
	}

	public static void Warn<TType>(string message, Exception exception = null, params object[] formatParameters)
	{
		Warn(typeof(TType), message, exception, formatParameters);
	}

	public static void Warn(Type type, string message, Exception exception = null, params object[] formatParameters)
	{
		Serilog.Log.ForContext(type)?.Warning(exception, message, formatParameters);
	}

	private static string LogsFullPath(int processId) =>
		Path.Combine(LogsFilesPath, string.Format(LogsFileNamePattern, processId));

	public static MemoryStream ProduceCompressedLogs(string logsNewFileName, int processId)
	{
		try
		{
			// Any file or archive failure is rethrown as FileLoggerException, so callers see one
			// exception type.
			return ProduceCompressedFile(logsNewFileName, LogsFullPath(processId));
		} catch (Exception e)
		{
			throw new FileLoggerException(e);
		}
	}

	public static ErrorAttachmentLog[] GetCrashAttachments(ErrorReport report)
	{
		Trace(typeof(LoggerSinkConfigurationExtensions), null, nameof(GetCrashAttachments));
		// The report's error time becomes the name of the entry inside the archive.
		var fileName = report.AppErrorTime.ToUkrainianString();

		int? crashedProcessId = null;

		try
		{
			// Assigned before compression, so the finally block can delete this log even if
			// zipping fails.
			crashedProcessId = SessionManager.PopCrashedSessionId();

			// If the popped id has no value, .Value throws and the catch block returns the text
			// attachment instead.
			var memoryStream = ProduceCompressedLogs(fileName, crashedProcessId.Value);

			return new[]
			{
				ErrorAttachmentLog.AttachmentWithBinary(
					memoryStream.ToArray(),
					CompressedLogsFileName,
					CompressedLogsContentType)
			};
		} catch (Exception e)
		{
			var exception = new AppCenterLoggerException(e);
			exception.ThrowThenHandle<Type>(typeof(LoggerSinkConfigurationExtensions));

			return new[]
			{
				ErrorAttachmentLog.AttachmentWithText(exception.ToString(), InternalErrorFileName)
			};
		} finally
		{
			// Deletion runs whether or not the archive was built. A delete failure is passed to
			// HandleIfThrows, wrapped as AppCenterLoggerException.
			if (crashedProcessId != null)
			{
				Helpers.HandleIfThrows(() => DeleteLogs(crashedProcessId.Value), e => new AppCenterLoggerException(e));
			}
		}
	}

	public static void DeleteLogs(int processId)
	{
		lock (LogsFileLock)
		{
			try
			{
				var fullPath = LogsFullPath(processId);

				// Checking that the file exists first makes deleting a missing log a no-op.
				if (File.Exists(fullPath))
				{
					File.Delete(fullPath);
				}
			} catch (Exception e)
			{
				throw new FileLoggerException(e);
			}
		}
	}

	private static MemoryStream ProduceCompressedFile(string fileNewName, string fileFullPath)
	{
		lock (LogsFileLock)
		{
			// Disposal runs in reverse order: the archive is disposed first and writes its central
			// directory into outStream, then outStream itself is disposed. The returned stream is
			// therefore closed, but MemoryStream.ToArray still returns its bytes, which is how
			// both callers read it.
			using var outStream = new MemoryStream();
			using var archive = new ZipArchive(outStream, ZipArchiveMode.Create);

			// The entry named fileNewName holds the contents of the log at fileFullPath.
			archive.SaveFile(fileNewName, fileFullPath);

			return outStream;
		}
	}

	private static void SaveFile(this ZipArchive zipArchive, string fileNameInArchive, string fileFullPath)
	{
		lock (LogsFileLock)
		{
			zipArchive.CreateEntryFromFile(fileFullPath, fileNameInArchive);
		}
	}

	public static ErrorAttachmentLog[] GetErrorAttachments(HandledException handledException)
	{
		Trace(typeof(RenrilioLogger), handledException, nameof(GetErrorAttachments));
		var fileName = DateTimeOffset.Now.ToUkrainianString();
		// Uses the current process's own log and, unlike crash reports, leaves the file in place.
		var processId = Process.GetCurrentProcess().Id;

		try
		{
			var memoryStream = ProduceCompressedLogs(fileName, processId);

			return
			[
				ErrorAttachmentLog.AttachmentWithBinary(
					memoryStream.ToArray(),
					CompressedLogsFileName,
					CompressedLogsContentType)
			];
		} catch (Exception e)
		{
			var exception = new AppCenterLoggerException(e);
			exception.ThrowThenHandle<Type>(typeof(RenrilioLogger));

			return new[] { ErrorAttachmentLog.AttachmentWithText(exception.ToString(), "Internal error.txt") };
		}
	}

	public static string GetFilePath()
	{
		// Built the same way as for archiving, without checking that the file exists.
		var processId = Process.GetCurrentProcess().Id;
		return LogsFullPath(processId);
	}
}
