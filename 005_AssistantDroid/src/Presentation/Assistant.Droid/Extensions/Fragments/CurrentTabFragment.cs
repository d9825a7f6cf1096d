/*
 * An empty abstract AndroidX Fragment base with only a protected constructor.
 */
using AndroidX.Fragment.App;

namespace Assistant.Droid.Views.Fragments
{
    public abstract class CurrentTabFragment : Fragment
    {
        protected CurrentTabFragment()
        {
        }
    }
}
