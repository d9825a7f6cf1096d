/*
 * Builds an array of activity nodes from an activity stack with the help of a view model type
 * finder, and prints node lists.
 */
using System.Collections.Generic;
using Android.App;
using Assistant.Droid.Presenter.NavigationNodes;
using MvvmCross.ViewModels;

namespace Assistant.Droid.Presenter.NodeFactory
{
    public interface INodeFactory
    {
        public ActivityNode[] ProduceNavigationTree(in List<Activity> activitiesNavigationStack, IMvxViewModelTypeFinder viewModelTypeFinder);
        void PrintActivityNodes(IList<ActivityNode> activityNodes);
    }
}
