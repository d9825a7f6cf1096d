/*
 * Describes a root tab by index, kind and view model type. It navigates to that view model through
 * an IMvxNavigationService resolved from the container on each call, and the generic subclass also
 * passes a fixed parameter.
 */
using System;
using System.Threading.Tasks;
using RENRILIO.IoC.Abstract;
using MvvmCross.Navigation;

namespace Assistant.Data.Application.Tabs
{
	public class RootTabItem
	{
		public RootTabItem(int index, RootTab kind, Type dataContext)
		{
			Index = index;
			Kind = kind;
			DataContext = dataContext;
		}

		public int Index { get; }

		public RootTab Kind { get; }

		public Type DataContext { get; }

		public virtual Task<bool> NavigateAsync()
		{
			return BaseCompositionRoot.Container.Resolve<IMvxNavigationService>().Navigate(DataContext);
		}
	}

	/// <summary>
	/// Has parameter and a strict view model type to navigate to
	/// </summary>
	public class RootTabItem<TParameter> : RootTabItem
	{
		public RootTabItem(int index, RootTab kind, Type dataContext, TParameter parameter) : base(index, kind, dataContext)
		{
			Parameter = parameter;
		}

		public TParameter Parameter { get; }

		/// <summary>
		/// Uses the typed Navigate overload so that Parameter reaches the target view model as
		/// TParameter.
		/// </summary>
		public override Task<bool> NavigateAsync()
		{
			return BaseCompositionRoot.Container.Resolve<IMvxNavigationService>().Navigate<TParameter>(DataContext, Parameter);
		}
	}
}
