/*
 * Holds one activity in the navigation tree, with its view-model type and the fragments found
 * inside it, which NodeFactory fills in.
 */
using System;
using System.Collections.Generic;
using AndroidX.AppCompat.App;

namespace Assistant.Droid.Presenter.NavigationNodes
{
    public class ActivityNode : IViewNode
    {
        public AppCompatActivity Activity { get; }

       
        public Type ViewType => Activity.GetType();

       
        public Type ViewModelType { get; }

        /// <summary>
        /// Filled only with the fragments of the activity's own fragment manager; deeper fragments
        /// hang off each FragmentNode.
        /// </summary>
        public List<FragmentNode> ChildFragmentsNodes { get; } = new List<FragmentNode>();

        public ActivityNode(AppCompatActivity activity, Type viewModelType)
        {
            Activity = activity;
            ViewModelType = viewModelType;
        }
    }
}
