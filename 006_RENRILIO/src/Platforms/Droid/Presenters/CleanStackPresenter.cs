/*
 * MvvmCross view presenter that starts a view's activity in a fresh task when the view class
 * carries CleanStackAttribute. It builds the standard intent and looks up the view type registered
 * for the requested view model through the composition root's container. It adds the flags only
 * when the attribute is found.
 */
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using RENRILIO.IoC.Abstract;
using RENRILIO.UI.Platforms.Droid.Attributes;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;

namespace RENRILIO.UI.Platforms.Droid.Presenters
{
    public class CleanStackPresenter : MvxAndroidViewPresenter
    {
        public CleanStackPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
        }

        protected override Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var intent = base.CreateIntentForRequest(request);
            var viewType = BaseCompositionRoot.Container.Resolve<MvvmCross.Views.IMvxViewsContainer>().GetViewType(request.ViewModelType);
            var cleanStackAttribute = viewType.GetCustomAttribute<CleanStackAttribute>();
            if (cleanStackAttribute is not null)
            {
                // NewTask together with ClearTask removes every activity already in the task, so
                // Back from the new screen cannot return to earlier ones.
                _ = intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            }
            return intent;
        }
    }
}
