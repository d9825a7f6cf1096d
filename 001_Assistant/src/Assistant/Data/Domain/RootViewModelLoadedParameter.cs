/*
 * Holds the first tab index, default 0, and an optional action, default null, for root view model
 * loading.
 */
using System;

namespace Assistant.Data.Domain
{
	public class RootViewModelLoadedParameter
	{
		public RootViewModelLoadedParameter(int initialTabIndex = 0, Action onLoadedAction = null)
		{
			InitialTabIndex = initialTabIndex;
			OnLoadedAction = onLoadedAction;
		}

		public int InitialTabIndex { get; }

		public Action OnLoadedAction { get; }
	}
}
