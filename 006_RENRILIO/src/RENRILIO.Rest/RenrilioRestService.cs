/*
 * Base class for REST services. The constructor resolves IRestClient from the MvvmCross IoC
 * singleton, so that provider must be initialized first.
 */
using MvvmCross;
using MvvmCross.Base;

namespace RENRILIO.Rest
{
    public abstract class RenrilioRestService
    {
        protected RenrilioRestService()
        {
            RestClient = MvxSingleton<MvvmCross.IoC.IMvxIoCProvider>.Instance.Resolve<IRestClient>();
        }

        protected IRestClient RestClient { get; }
    }
}
