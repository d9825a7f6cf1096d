using Android.Content;
using AndroidX.RecyclerView.Widget;

namespace Assistant.Droid.LayoutManagers
{
    /// <summary>
    /// A LinearLayoutManager without predictive item animations: items are laid out at once when the list changes.
    /// </summary>
    public class DisabledItemsAnimationLinearLayoutManager : LinearLayoutManager
    {
        public DisabledItemsAnimationLinearLayoutManager(Context context) : base(context)
        {
        }

        public DisabledItemsAnimationLinearLayoutManager(Context context, int orientation, bool reverseLayout)
            : base(context, orientation, reverseLayout)
        {
        }

        public override bool SupportsPredictiveItemAnimations()
        {
            return false;
        }
    }
}
