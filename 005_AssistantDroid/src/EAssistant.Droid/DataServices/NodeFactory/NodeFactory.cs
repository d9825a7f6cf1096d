/*
 * Builds a tree of the activities on the navigation stack, from the last TabsRootActivity on,
 * together with their nested fragments, and can print that tree to the debug output.
 * ProduceNavigationTree stores the view-model type finder in a field first, because every node it
 * creates looks up its view-model type through GetViewModelTypeFromViewType. Each activity becomes
 * an ActivityNode. Its support fragments are walked depth-first through each fragment's child
 * fragment manager, and each one becomes a FragmentNode. PrintActivityNodes walks the same tree,
 * one indented level at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Android.App;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Assistant.Droid.Presenter.NavigationNodes;
using Assistant.Droid.Views.Activities;
using RENRILIO.Reporting;
using MvvmCross.ViewModels;
using Activity = Android.App.Activity;


namespace Assistant.Droid.Presenter.NodeFactory
{
    public class NodeFactory : INodeFactory
    {
        /// <summary>
        /// Set again by each ProduceNavigationTree call and read by every node lookup, so it must
        /// be set before any node is built.
        /// </summary>
        private IMvxViewModelTypeFinder _viewModelTypeFinder;

        public ActivityNode[] ProduceNavigationTree(in List<Activity> activitiesNavigationStack, IMvxViewModelTypeFinder viewModelTypeFinder)
        {
            _viewModelTypeFinder = viewModelTypeFinder;
            // The cast to AppCompatActivity gives null for an activity of another type; the
            // view-model type is looked up from the activity's runtime type.
            var activityRootNodes = GetNavigationStackAfterRoot(activitiesNavigationStack)
            .Select(activity => new ActivityNode(activity as AppCompatActivity, GetViewModelTypeFromViewType(activity.GetType()))).ToArray();

            // Fragments are filled only after all activity nodes exist, and each activity's branch
            // is built on its own.
            foreach (ActivityNode node in activityRootNodes)
                FillFragmentsInActivityNodeRecursive(node);
            return activityRootNodes;
        }

        public void PrintActivityNodes(IList<ActivityNode> activityNodes)
        {
            PrintDebugMessage("PrintActivityNodes");

            foreach (var activityNode in activityNodes)
            {
                PrintDebugMessage($">>> Node {0}");
                PrintDebugMessage($"{activityNode.ViewType} - {activityNode.ViewModelType}");
                // Fragment levels start at 1 because PrintFragmentStackNodes adds one before
                // printing.
                PrintFragmentStackNodes(activityNode.ChildFragmentsNodes, 0);
            }

            PrintDebugMessage("END OF PrintActivityNodes\n");
        }

        private static void PrintDebugMessage(string message)

        {
            Debug.WriteLine(" >>>> " + message);
        }

        private void FillFragmentsInActivityNodeRecursive(ActivityNode activityNode)
        {
            // Assumes the activity is a FragmentActivity and reads only the fragments that are
            // attached directly to the activity.
            var fragments = ((FragmentActivity)activityNode.Activity).SupportFragmentManager.Fragments;
            FillFragmentsInViewNodeRecursive(fragments, activityNode);
        }

        private void FillFragmentInFragmentNodeRecursive(FragmentNode fragmentNode, ActivityNode activityNode)
        {
            // A failure anywhere in this branch is logged and stops only this branch; nodes added
            // before the failure stay in the tree.
            try
            {

            if (fragmentNode.Fragment == null)
                return;
            var fragments = fragmentNode.Fragment.ChildFragmentManager.Fragments;
            
                foreach (AndroidX.Fragment.App.Fragment fragment in fragments)
                {
                    // Every descendant gets the same top activity node as its parent, not the
                    // fragment that contains it.
                    var frag = new FragmentNode(fragment, GetViewModelTypeFromViewType(fragment.GetType()), activityNode);
                    fragmentNode.ChildFragmentsNodes.Add(frag);
                    FillFragmentInFragmentNodeRecursive(frag, activityNode);
                }
                
        }
        catch (Exception e)
        {
                RenrilioLogger.Error(GetType(),  e.Message);
                return;
        }
        }

        private void FillFragmentsInViewNodeRecursive(IList<AndroidX.Fragment.App.Fragment> fragments, ActivityNode activityNode)
        {
            foreach (AndroidX.Fragment.App.Fragment fragment in fragments)
            {
                var frag = new FragmentNode(fragment, GetViewModelTypeFromViewType(fragment.GetType()), activityNode );
                activityNode.ChildFragmentsNodes.Add(frag);
                FillFragmentInFragmentNodeRecursive(frag, activityNode);
            }
        }

        private IEnumerable<Activity> GetNavigationStackAfterRoot(List<Activity> activitiesNavigationStack)

        {
            // When no TabsRootActivity is present, FindLastIndex returns -1 and Skip(-1) keeps the
            // whole stack. For the stack [A, TabsRoot, B] the index is 1 and the result is
            // [TabsRoot, B], so the root itself is kept.
            var rootActivityIndex = activitiesNavigationStack.FindLastIndex(activity => activity.GetType() == typeof(TabsRootActivity));

            return activitiesNavigationStack.Skip(rootActivityIndex).ToList();
        }

        private void PrintFragmentStackNodes( List<FragmentNode> fragmentNodes, int level)

        {
            // Incremented before the empty check, so the top-level fragments print as LEVEL 1 and
            // their children as LEVEL 2.
            level += 1;

            if (fragmentNodes.Count == 0)
                return;

            foreach (var fragmentNode in fragmentNodes)
            {
                PrintDebugMessage($"LEVEL {level}: {fragmentNode.ViewType} - {fragmentNode.ViewModelType}");
                PrintFragmentStackNodes(fragmentNode.ChildFragmentsNodes, level);
            }
        }

        private Type GetViewModelTypeFromViewType(Type activityType)

        {
            // Gives null when the finder knows no view model for this view type, so ViewModelType
            // can be null on any node.
            var viewModelType = _viewModelTypeFinder.FindTypeOrNull(activityType);
            return viewModelType;
        }
    }
}
