/*
 * Pairs a navigation node's view type with its view model type.
 */
using System;

namespace Assistant.Droid.Presenter.NavigationNodes
{
    public interface IViewNode
    {
        Type ViewType { get; }
        Type ViewModelType { get; }
    }
}
