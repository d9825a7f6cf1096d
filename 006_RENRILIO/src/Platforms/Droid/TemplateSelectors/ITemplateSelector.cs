/*
 * Maps adapter view types to layout ids and view model types, and finds view holder types by
 * layout id or by view type.
 */
using System;

namespace RENRILIO.UI.Platforms.Droid.TemplateSelectors
{
    public interface ITemplateSelector
    {
        int GetItemLayoutId(int fromViewType);

        Type GetItemViewType(int fromViewType);

        Type GetItemViewHolderType(int layoutId);

        Type GetItemViewHolderType(Type viewType);
    }
}
