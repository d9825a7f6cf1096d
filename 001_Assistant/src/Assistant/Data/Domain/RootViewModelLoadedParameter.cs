using System;

namespace Assistant.Data.Domain
{
	public class RootViewModelLoadedParameter
	{
		public RootViewModelLoadedParameter(int initialTabIndex, Action onLoadedAction = null)
		{
			InitialTabIndex = initialTabIndex;
			OnLoadedAction = onLoadedAction;
		}

		public int InitialTabIndex { get; }

		public Action OnLoadedAction { get; }
	}
}
