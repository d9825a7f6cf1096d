/*
 * Records view-model navigation for diagnostics. It keeps a live stack of forward navigations that
 * backward navigations pop, and a rolling history of at most five forward and backward entries
 * that is rendered as text. Entries are structs, so LastOrDefault on an empty list yields an entry
 * whose ViewModelType is null, and the code tests for that instead of checking the count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RENRILIO.Extensions;
using RENRILIO.ViewModel.Abstract;

namespace RENRILIO.MVVM.Navigation.Providers;

public class NavigationInfoProvider : INavigationInfoProvider
{
	/// <summary>
	/// Caps only navigationHistory; currentNavigationStack grows without limit.
	/// </summary>
	private const int MaxNavigationStackCount = 5;

	private readonly List<NavigationInfo> navigationHistory;
	/// <summary>
	/// Holds only forward entries, pushed on forward navigation and popped on a matching backward
	/// one.
	/// </summary>
	private readonly List<NavigationInfo> currentNavigationStack;

	public NavigationInfoProvider()
	{
		currentNavigationStack = new List<NavigationInfo>();
		navigationHistory = new List<NavigationInfo>();
	}

	public void TrackNavigationForward<TViewModel>(object navigationParameter = null)
		where TViewModel : IViewModel => TrackNavigationForward(typeof(TViewModel), navigationParameter);

	public void TrackNavigationForward(Type viewModelType, object navigationParameter = null)
	{
		// Dropping the oldest entry before adding keeps the history at five: with five entries,
		// the first one goes and the new one becomes the fifth.
		if (navigationHistory.Count == MaxNavigationStackCount)
		{
			navigationHistory.RemoveAt(0);
		}

		var navigationInfo = new NavigationInfo(viewModelType, navigationParameter, true);
		// The same entry goes into both lists: the stack lets a later backward call find it, and
		// the history records it.
		currentNavigationStack.Add(navigationInfo);
		navigationHistory.Add(navigationInfo);
	}

	public void TrackNavigationBackward(Type viewModelType, object navigationResult = null)
	{
		var viewModelTypeName = viewModelType.Name;
		var currentNavigationInfo = currentNavigationStack.LastOrDefault();

		// Matching is by simple type name. An empty stack gives a default entry whose null type
		// makes the names differ, so the call is ignored.
		if (currentNavigationInfo.ViewModelType?.Name != viewModelTypeName)
		{
			return;
		}

		currentNavigationStack.RemoveAt(currentNavigationStack.Count - 1);
		// The entry now on top is the view model being returned to; if the stack is now empty,
		// nothing is recorded.
		var peekedNavigationStackInfo = currentNavigationStack.LastOrDefault();

		if (peekedNavigationStackInfo.ViewModelType == null)
		{
			// No navigation stuff to track
			return;
		}

		if (navigationHistory.Count == MaxNavigationStackCount)
		{
			navigationHistory.RemoveAt(0);
		}

		// The history entry names the view model being returned to and carries the result, not the
		// one that was closed.
		var previousViewModelNavigationInfo =
			new NavigationInfo(peekedNavigationStackInfo.ViewModelType, navigationResult, false);

		navigationHistory.Add(previousViewModelNavigationInfo);
	}

	/// <summary>
	/// Joins history names oldest first, so entries A then B give "A -&gt; B"; an empty history
	/// gives an empty string.
	/// </summary>
	public string GetNavigationStackPresentation()
	{
		var navigationHierarchy = new StringBuilder();
		foreach (var navigationStackInfo in navigationHistory)
		{
			if (navigationHierarchy.Length > 0)
			{
				navigationHierarchy.Append(" -> ");
			}

			navigationHierarchy.Append(navigationStackInfo.ViewModelType.Name);
		}

		return navigationHierarchy.ToString();
	}

	public string GetLastNavigationInfoPresentation()
	{
		var lastNavigationStackInfo = navigationHistory.LastOrDefault();

		// An empty history yields a default struct with a null type.
		if (lastNavigationStackInfo.ViewModelType == null)
		{
			return string.Empty;
		}

		return lastNavigationStackInfo.ToString();
	}

	private struct NavigationInfo
	{
		private readonly object parameter;

		public NavigationInfo(Type viewModelType, object parameter, bool isForwardNavigation)
		{
			_ = viewModelType.ThrowIfNull(nameof(viewModelType));

			ViewModelType = viewModelType;
			IsForwardNavigation = isForwardNavigation;
			this.parameter = parameter;
		}

		#region Properties

		public bool IsForwardNavigation { get; }
		public Type ViewModelType { get; }

		#endregion Properties

		#region Methods

		public override string ToString()
		{
			// The label tells whether the stored object was a forward parameter or a backward
			// result; a null object leaves the text after the colon empty.
			var navigationParameters = IsForwardNavigation ? "parameter" : "result";
			return $"{ViewModelType.Name} with navigation {navigationParameters}: \n {parameter?.GetPropertiesValues()}";
		}

		#endregion Methods
	}
}
