/*
 * A contract for recording forward navigation to a view model type with an optional parameter, and
 * backward navigation with an optional result.
 */
using System;
using RENRILIO.ViewModel.Abstract;

namespace RENRILIO.MVVM.Navigation.Providers;

public interface INavigationInfoProvider
{
	void TrackNavigationForward<TViewModel>(object navigationParameter = null)
		where TViewModel : IViewModel;

	void TrackNavigationForward(Type viewModelType, object navigationParameter = null);

	void TrackNavigationBackward(Type viewModelType, object navigationResult = null);
}
