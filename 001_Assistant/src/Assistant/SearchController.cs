/*
 * Turns text typed into a search box into debounced search calls. The SearchString setter trims
 * the input, raises change notifications and passes the text to a SafeDebouncedCommand. That
 * command waits the debounce interval before invoking the supplied callback with a cancellation
 * token. A search runs whenever the trimmed text is long enough to filter, and once more when the
 * text falls from filtering length to below it, so clearing the box also triggers a call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Common.Commands;
using Assistant.Extensions;
using RENRILIO.Commands;
using MvvmCross.ViewModels;

namespace Assistant.Common;

public class SearchController : MvxViewModel
{
    private string searchString;

    /// <summary>
    /// Both shorter constructors use an 800 ms debounce. This one takes the minimum length from its
    /// caller, and the one-argument form uses 3.
    /// </summary>
    public SearchController(int minFilterSymbolsAmount,
        Func<string, CancellationToken, Task> execute)
        : this(TimeSpan.FromMilliseconds(Constants.DefaultDebounceMilliseconds), minFilterSymbolsAmount, execute)
    {
    }

    public SearchController(Func<string, CancellationToken, Task> execute)
        : this(TimeSpan.FromMilliseconds(Constants.DefaultDebounceMilliseconds), Constants.MinimalSearchPatternLength, execute)
    {
    }

    public SearchController(TimeSpan debounceInterval,
        int minFilterSymbolsAmount,
        Func<string, CancellationToken, Task> execute)
    {
        _minFilterSymbolsAmount = minFilterSymbolsAmount;
        SearchCommand = new SafeDebouncedCommand<string>(
             debounceInterval,
            execute);
    }

#pragma warning disable CS0618 // Type or member is obsolete
    public ISafeDebouncedCommand<string> SearchCommand { get; }
#pragma warning restore CS0618 // Type or member is obsolete

    /// <summary>
    /// The initializer runs before the constructor body, which then overwrites this value with the
    /// minimum that was passed in.
    /// </summary>
    private readonly int _minFilterSymbolsAmount = Constants.MinimalSearchPatternLength;

    public bool IsFilterApplicable => SearchString.IsFilterApplicable(_minFilterSymbolsAmount);

    public string SearchString
    {
        get => searchString;
        set
        {
            var isFilterApplicableInitial = IsFilterApplicable; // We need to track it in order not to execute a quick search twice after clearing a filter in the middle of debouncing period of previous execution
            // Trimming makes "  ab " and "ab" the same value, so edits that only change spacing
            // leave isChanged false and start no search.
            var isChanged = SetProperty(ref searchString, value?.Trim());

            if (!isChanged)
            {
                return;
            }

            RaisePropertyChanged(nameof(SearchString));
            RaisePropertyChanged(nameof(IsFilterApplicable));

            if (IsFilterApplicable)
            {
                SearchCommand.Execute(SearchString);
                return;
            }

            // Reached only when the new text is too short to filter. Example with a minimum of 3:
            // going from "abc" to "ab" flips applicability from true to false, so one search with
            // "ab" runs. Going on to "a" leaves both values false, so nothing runs. The
            // IsExecuting check skips the call while a search is in progress.
            if (!SearchCommand.IsExecuting && isFilterApplicableInitial != IsFilterApplicable)
            {
                SearchCommand.Execute(SearchString);
            }
        }
    }
}
