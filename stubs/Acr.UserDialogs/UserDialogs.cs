// Stand-in for Acr.UserDialogs: UserDialogs (Init, Instance), IUserDialogs, UserDialogsImpl (Alert, Confirm,
// AlertAsync, DatePromptAsync), AlertConfig, ConfirmConfig, DatePromptConfig, DatePromptResult, iOSPickerStyle.
// A dialog goes to UserDialogs.Presenter, which the device part sets to show it on its text screen and answer it
// with typed input; with no presenter the dialog is written to the console and gets its default answer
// (alert: OK; confirmation and date prompt: cancel).
using System.Globalization;

namespace Acr.UserDialogs;

/// <summary>A dialog to show: its kind ("alert", "confirm", "date"), text, buttons (the first is OK) and, for a date, the proposed value.</summary>
public sealed record DialogRequest(
    string Kind,
    string? Title,
    string? Message,
    IReadOnlyList<string> Buttons,
    string? Value,
    CancellationToken Dismissed);

/// <summary>The user's answer: the index of the button pressed and, for a date, the typed value (yyyy-MM-dd).</summary>
public sealed record DialogAnswer(int Button, string? Value = null);

public static class UserDialogs
{
    public const string DateFormat = "yyyy-MM-dd";

    /// <summary>Shows a dialog and returns the user's answer; set by the device part. Null: console, default answers.</summary>
    public static Func<DialogRequest, Task<DialogAnswer>>? Presenter { get; set; }

    public static IUserDialogs Instance { get; set; } = new UserDialogsImpl(() => null!);

    /// <summary>Called with the Android Application; the presenter shows dialogs over the device's current screen, so nothing is kept.</summary>
    public static void Init(object application) => ArgumentNullException.ThrowIfNull(application);

    internal static Task<DialogAnswer> ShowAsync(DialogRequest request)
    {
        var presenter = Presenter;
        if (presenter != null)
            return presenter(request);

        Console.WriteLine($"[{request.Kind}] {request.Title}: {request.Message} [{string.Join(" | ", request.Buttons)}]"
                          + (request.Value is null ? string.Empty : $" ({request.Value})"));
        var defaultButton = request.Kind == "alert" ? 0 : request.Buttons.Count - 1;
        Console.WriteLine($"  -> {request.Buttons[defaultButton]}");
        return Task.FromResult(new DialogAnswer(defaultButton));
    }
}

public interface IUserDialogs
{
    IDisposable Alert(AlertConfig config);

    IDisposable Confirm(ConfirmConfig config);

    Task AlertAsync(string message, string? title = null, string? okText = null, CancellationToken? cancelToken = null);

    Task<DatePromptResult> DatePromptAsync(DatePromptConfig config, CancellationToken? cancelToken = null);
}

public class UserDialogsImpl : IUserDialogs
{
    /// <param name="getTopActivity">Gives the Android activity on top; not needed here: the presenter shows the dialogs over the device's current screen.</param>
    public UserDialogsImpl(Func<object> getTopActivity)
    {
        ArgumentNullException.ThrowIfNull(getTopActivity);
    }

    public virtual IDisposable Alert(AlertConfig config)
    {
        var dismiss = new CancellationTokenSource();
        Show(new DialogRequest("alert", config.Title, config.Message, new[] { config.OkText }, null, dismiss.Token),
            _ => config.OnAction?.Invoke());
        return dismiss;
    }

    public virtual IDisposable Confirm(ConfirmConfig config)
    {
        var dismiss = new CancellationTokenSource();
        Show(new DialogRequest("confirm", config.Title, config.Message, new[] { config.OkText, config.CancelText }, null, dismiss.Token),
            answer => config.OnAction?.Invoke(answer.Button == 0));
        return dismiss;
    }

    public virtual Task AlertAsync(string message, string? title = null, string? okText = null, CancellationToken? cancelToken = null)
    {
        var closed = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        var dialog = Alert(new AlertConfig
        {
            Message = message,
            Title = title,
            OkText = okText ?? AlertConfig.DefaultOkText,
            OnAction = () => closed.TrySetResult(),
        });
        cancelToken?.Register(() =>
        {
            dialog.Dispose();
            closed.TrySetCanceled();
        });
        return closed.Task;
    }

    public virtual async Task<DatePromptResult> DatePromptAsync(DatePromptConfig config, CancellationToken? cancelToken = null)
    {
        var selected = (config.SelectedDate ?? DateTime.Now).Date;
        var request = new DialogRequest("date", config.Title, RangeText(config), new[] { config.OkText, config.CancelText },
            selected.ToString(UserDialogs.DateFormat, CultureInfo.InvariantCulture), cancelToken ?? CancellationToken.None);
        var answer = await UserDialogs.ShowAsync(request);
        if (answer.Button != 0)
            return new DatePromptResult(false, selected);

        if (answer.Value != null)
        {
            if (!DateTime.TryParseExact(answer.Value.Trim(), UserDialogs.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var typed))
                return new DatePromptResult(false, selected);
            selected = typed;
        }

        // The picker keeps the date within its bounds.
        if (config.MinimumDate is { } minimum && selected < minimum.Date)
            selected = minimum.Date;
        if (config.MaximumDate is { } maximum && selected > maximum.Date)
            selected = maximum.Date;
        return new DatePromptResult(true, selected);
    }

    private static string? RangeText(DatePromptConfig config) =>
        config.MinimumDate is null && config.MaximumDate is null
            ? null
            : $"{config.MinimumDate?.ToString(UserDialogs.DateFormat, CultureInfo.InvariantCulture)}..{config.MaximumDate?.ToString(UserDialogs.DateFormat, CultureInfo.InvariantCulture)}";

    private static async void Show(DialogRequest request, Action<DialogAnswer> onAnswer)
    {
        DialogAnswer answer;
        try
        {
            answer = await UserDialogs.ShowAsync(request);
        }
        catch (Exception exception)
        {
            Console.Error.WriteLine($"Dialog '{request.Title}' could not be shown, closed with its last button: {exception}");
            answer = new DialogAnswer(request.Buttons.Count - 1);
        }

        if (!request.Dismissed.IsCancellationRequested)
            onAnswer(answer);
    }
}

public class AlertConfig
{
    public static string DefaultOkText { get; set; } = "Ok";

    public string? Title { get; set; }

    public string? Message { get; set; }

    public string OkText { get; set; } = DefaultOkText;

    public Action? OnAction { get; set; }

    public int? AndroidStyleId { get; set; }
}

public class ConfirmConfig
{
    public static string DefaultOkText { get; set; } = "Ok";

    public static string DefaultCancelText { get; set; } = "Cancel";

    public string? Title { get; set; }

    public string? Message { get; set; }

    public string OkText { get; set; } = DefaultOkText;

    public string CancelText { get; set; } = DefaultCancelText;

    public Action<bool>? OnAction { get; set; }

    public int? AndroidStyleId { get; set; }
}

#pragma warning disable IDE1006 // the name the callers use
public enum iOSPickerStyle
{
    Auto,
    Compact,
    Inline,
    Wheels,
}
#pragma warning restore IDE1006

public class DatePromptConfig
{
    public string? Title { get; set; }

    public string OkText { get; set; } = ConfirmConfig.DefaultOkText;

    public string CancelText { get; set; } = ConfirmConfig.DefaultCancelText;

    public DateTime? SelectedDate { get; set; }

    public DateTime? MinimumDate { get; set; }

    public DateTime? MaximumDate { get; set; }

    /// <summary>The iPhone's picker look; the device here shows a typed date.</summary>
    public iOSPickerStyle iOSPickerStyle { get; set; }
}

public class DatePromptResult
{
    public DatePromptResult(bool ok, DateTime selectedDate)
    {
        Ok = ok;
        SelectedDate = selectedDate;
    }

    public bool Ok { get; }

    public DateTime SelectedDate { get; }
}
