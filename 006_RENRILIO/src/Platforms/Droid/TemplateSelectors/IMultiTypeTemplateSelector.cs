/*
 * A template selector to which a view model type and a view holder type are registered against a
 * layout id.
 */
namespace RENRILIO.UI.Platforms.Droid.TemplateSelectors
{
    public interface IMultiTypeTemplateSelector : ITemplateSelector
    {
        void Register<TViewModel, TViewHolder>(int layoutId);
    }
}
