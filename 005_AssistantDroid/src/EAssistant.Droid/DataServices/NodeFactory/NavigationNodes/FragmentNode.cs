/*
 * Holds one fragment in the navigation tree with its view-model type, its nested fragments and the
 * activity node at the top of its branch.
 */
using System;
using System.Collections.Generic;
using AndroidX.Fragment.App;

namespace Assistant.Droid.Presenter.NavigationNodes
{
    public class FragmentNode : IViewNode
    {
        /// <summary>
        /// Points to the top activity node for every depth of nesting, not to the fragment that
        /// contains this one.
        /// </summary>
        public ActivityNode ParentActivityNode { get; }
        public Fragment Fragment { get; }
        public Type ViewType => Fragment.GetType();
        public Type ViewModelType { get; }
        public List<FragmentNode> ChildFragmentsNodes { get; } = new List<FragmentNode>();

        public FragmentNode(Fragment fragment, Type viewModelType, ActivityNode parentActivityNode)
        {
            Fragment = fragment;
            ViewModelType = viewModelType;
            ParentActivityNode = parentActivityNode;
        }
    }
}
