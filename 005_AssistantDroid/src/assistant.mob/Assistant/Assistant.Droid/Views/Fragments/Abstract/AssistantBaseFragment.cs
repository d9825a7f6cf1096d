using RENRILIO.UI.Platforms.Droid.Views.Fragments;
using RENRILIO.ViewModel;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Presenters;
using System.Linq;
using Assistant.ViewModel.Abstract;
using Android.OS;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;

namespace Assistant.Droid.Views.Fragments.Abstract
{
	/// <summary>
	/// Base for tab and page fragments: a view model instance can ask to be shown in place, inside
	/// the MoreFragment container, instead of by the class's own presentation attribute.
	/// </summary>
	public abstract class AssistantBaseFragment<TViewModel> : BaseFragment<TViewModel>, IMvxOverridePresentationAttribute
	where TViewModel : PageViewModel
	{
		protected AssistantBaseFragment(int fragmentLayoutId) : base(fragmentLayoutId)
		{
		}
		
		/// <summary>
		/// Only MvxViewModelInstanceRequest carries a ready instance, so other requests always fall
		/// through to the class attribute. The override replaces the current content (AddFragment
		/// false) and goes onto the back stack.
		/// </summary>
		public MvxBasePresentationAttribute PresentationAttribute(MvxViewModelRequest request)
		{
			// если подкладываем открытому фрагменту viewModel нового, который был запущен через MvxPresentationHint,
			// то есть вручную
			// чтобы переопределить стрелку или бургер или хомяка
			if (request is MvxViewModelInstanceRequest instanceRequest && 
				instanceRequest.ViewModelInstance is IOverridePresentationAttribute viewModel)
			{
				var attributeToOverride = new MvxFragmentPresentationAttribute
				{
					ViewModelType = request.ViewModelType,
					ViewType = GetType(),
					FragmentHostViewType = typeof(Fragments.MoreFragment),
					FragmentContentId = Resource.Id.frame_layout_container,
					AddToBackStack = true,
					AddFragment = false,
				};
				
				// если из кода меняем, то сразу меняем
				if (viewModel.ShouldOverridePresentation)
					return attributeToOverride;
				
				// если из конструктора меняем, то меняем после того как через callback взяли из конструктора
				bool shouldOverride = request.PresentationValues?.ContainsKey("ShouldOverridePresentationAttribute") == true;
				// Only the presence of the key counts; its value is ignored. Setting the flag
				// makes later requests for the same instance override without the key.
				if (shouldOverride)
				{
					viewModel.ShouldOverridePresentation = true;
					return attributeToOverride;
				}
			}
			
			// иначе через дефолт
			return GetType().GetCustomAttributes(typeof(MvxBasePresentationAttribute), true)
				.OfType<MvxBasePresentationAttribute>()
				.FirstOrDefault();
		}
	}
}
