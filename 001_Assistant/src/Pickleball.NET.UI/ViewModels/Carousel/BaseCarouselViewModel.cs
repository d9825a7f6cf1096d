/*
 * Base view models for carousel pages. A root holds child view models and a PageIndex whose setter
 * passes the OnPageIndexChanged hook to SetProperty, plus an optional map from page index to tab
 * title. Parameterized root and child variants receive their input through Prepare.
 */
using System.Collections.Generic;
using RENRILIO.ViewModel.Abstract;

namespace Assistant.ViewModel.Abstract
{
    public abstract class CarouselViewModel<TChildViewModel> : RootViewModel<TChildViewModel>
        where TChildViewModel : ChildViewModel
    {
        private int _pageIndex;

        public virtual int PageIndex
        {
            get => _pageIndex;
            // OnPageIndexChanged is passed to SetProperty as the change callback, and subclasses
            // override it to react to page switches.
            set => SetProperty(ref _pageIndex, value, OnPageIndexChanged);
        }

        public Dictionary<int, string> CarouselTabsTitles { get; protected set; }

        protected virtual void OnPageIndexChanged()
        {
        }
    }

    public abstract class CarouselViewModel<TChildViewModel, TParameter> : CarouselViewModel<TChildViewModel>, IViewModel<TParameter>
        where TChildViewModel : ChildViewModel
    {
        /// <summary>
        /// Subclasses implement this to receive the navigation parameter.
        /// </summary>
        public abstract void Prepare(TParameter productEntity);
    }
    
    public abstract class ChildViewModel<TParameter> : ChildViewModel, IViewModel<TParameter>
    {
        public abstract void Prepare(TParameter productEntity);
    }
}
