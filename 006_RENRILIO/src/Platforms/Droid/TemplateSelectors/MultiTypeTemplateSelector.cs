/*
 * Template selector that can map several item view model types to layouts or view types within one
 * instance. The static Create overloads register a first pair. The public Register methods expose
 * the base class's protected registration so more pairs can be added. Lookup and index rules all
 * come from SingleTypeTemplateSelector.
 */
using Android.Views;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

namespace RENRILIO.UI.Platforms.Droid.TemplateSelectors
{
    public class MultiTypeTemplateSelector : SingleTypeTemplateSelector, IMultiTypeTemplateSelector
    {
        public static MultiTypeTemplateSelector Create<TViewModel, TViewHolder>(int layoutId)
        {
            var multiTypeTemplateSelector = new MultiTypeTemplateSelector();
            multiTypeTemplateSelector.RegisterImplementation<TViewModel, TViewHolder>(layoutId);

            return multiTypeTemplateSelector;
        }

        public static MultiTypeTemplateSelector Create<TViewModel, TViewHolder, TViewType>() where TViewType : View
        {
            var multiTypeTemplateSelector = new MultiTypeTemplateSelector();
            multiTypeTemplateSelector.RegisterImplementation<TViewModel, TViewHolder, TViewType>();

            return multiTypeTemplateSelector;
        }

        public void Register<TViewModel, TViewHolder>(int layoutId)
        {
            RegisterImplementation<TViewModel, TViewHolder>(layoutId);
        }

        public void Register<TViewModel, TViewHolder, TViewType>() where TViewType : View
        {
            RegisterImplementation<TViewModel, TViewHolder, TViewType>();
        }
    }
}
