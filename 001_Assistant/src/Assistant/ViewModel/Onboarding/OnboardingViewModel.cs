/*
 * Runs a fixed row of onboarding pages that advance on a user command or on a timer.
 * InitializeAsync builds the items and starts the timer. Setting PageIndex selects one item and
 * restarts the timer, so the countdown starts again from the last page change. The timer is
 * stopped when the view disappears or is destroyed and is restarted when it appears. Finishing
 * past the last page, or closing while on it, stores the app version in preferences.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Extensions;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.ViewModel;
using Microsoft.Maui.Storage;
using Timer = System.Timers.Timer;

namespace Assistant.ViewModel.Onboarding;

public class OnboardingViewModel : PageViewModel<bool, bool>
{
    private readonly IDeviceInfo _deviceInfo;
    private int _pageIndex;
    private Timer _timer;

    public OnboardingViewModel(IDeviceInfo deviceInfo)
    {
        _deviceInfo = deviceInfo;
        ItemsCollection = new SafeObservableCollection<OnboardingItemViewModel>();
        CompleteCommand = new SafeAsyncCommand(CompleteAsync);
        NextCommand = new SafeCommand(Next);
        BackCommand = new SafeCommand(Back);
    }

    public ISafeCommand BackCommand { get; }
    public ISafeCommand NextCommand { get; }
    public ISafeAsyncCommand CompleteCommand { get; }

    public SafeObservableCollection<OnboardingItemViewModel> ItemsCollection { get; }

    /// <summary>
    /// With the nine items built by CreateOnboardingItems, this is true only at index 8.
    /// </summary>
    private bool IsLastPage => PageIndex == ItemsCollection.Count - 1;

    public override void Prepare(bool parameter)
    {
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        var items = CreateOnboardingItems();

        await ItemsCollection.ReplaceWithAsync(items);
        _timer = TimerExtensions.CreateAndStart(30_000, ElapsedEventHandler);
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        TimerExtensions.DisposeTimer(_timer, ElapsedEventHandler);
        base.ViewDestroy(viewFinishing);
    }

    public override void ViewAppearing()
    {
        RestartTimer();
        base.ViewAppearing();
    }

    public override void ViewDisappearing()
    {
        TimerExtensions.DisposeTimer(_timer, ElapsedEventHandler);
        base.ViewDisappearing();
    }

    /// <summary>
    /// Treats a timer tick exactly like the user pressing next.
    /// </summary>
    private void ElapsedEventHandler(object sender, System.Timers.ElapsedEventArgs e)
    {
        NextCommand.Execute();
    }

    protected override Task CloseAsync()
    {
        // Closing from the last page counts as finishing onboarding, so the version is stored just
        // as CompleteAsync does.
        if (IsLastPage)
        {
            Preferences.Set("OnboardingPassedVersionKey", _deviceInfo.AppVersion);
        }

        return base.CloseAsync();
    }

    public int PageIndex
    {
        get => _pageIndex;
        set
        {
            // The value must stay within 0 to Count-1, because UpdateSelectedItem indexes the
            // collection with it.
            _pageIndex = value;
            UpdateSelectedItem();
            this.RaiseAllPropertiesChanged();
        }
    }

    private void Next()
    {
        // The timer is stopped first. A page change below restarts it through the PageIndex
        // setter, while the completion path on the last page leaves it stopped.
        TimerExtensions.DisposeTimer(_timer, ElapsedEventHandler);

        if (IsLastPage)
        {
            CompleteCommand.Execute(null);
            return;
        }

        PageIndex++;
    }

    private void Back()
    {
        // On the first page there is nothing to go back to, so only the auto-advance countdown is
        // reset.
        if (PageIndex <= 0)
        {
            RestartTimer();
            return;
        }

        PageIndex--;
    }

    private async Task CompleteAsync()
    {
        Preferences.Set("OnboardingPassedVersionKey", _deviceInfo.AppVersion);

        await base.CloseCommand.ExecuteAsync();
    }

    private void UpdateSelectedItem()
    {
        RestartTimer();
        ItemsCollection.ForEach(x => x.IsSelected = false);
        ItemsCollection[_pageIndex].IsSelected = true;
    }

    private IEnumerable<OnboardingItemViewModel> CreateOnboardingItems()
    {
        // Yields app_story_1 through app_story_9 with only the first one selected, which matches
        // the starting PageIndex of 0.
        for (var i = 1; i <= 9; i++)
        {
            yield return ProduceOnboardingItemViewModel("app_story_" + i, i == 1);
        }
    }

    private OnboardingItemViewModel ProduceOnboardingItemViewModel(string imageName, bool isSelected = false)
    {
        return new OnboardingItemViewModel(string.Empty, string.Empty, imageName, NextCommand, BackCommand, isSelected);
    }

    private void RestartTimer()
    {
        TimerExtensions.DisposeTimer(_timer, ElapsedEventHandler);
        _timer = TimerExtensions.CreateAndStart(30_000, ElapsedEventHandler);
    }
}
