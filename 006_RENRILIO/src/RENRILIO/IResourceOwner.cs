using System.Resources;

namespace RENRILIO.Localization.ViewModels
{
    public interface IResourceOwner
    {
        ResourceManager ResourceManager { get; }
    }
}
