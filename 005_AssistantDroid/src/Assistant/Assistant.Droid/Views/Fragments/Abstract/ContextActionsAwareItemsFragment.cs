/*
 * Shows a popup context menu over a tapped list row and reports the chosen action back to the view
 * model. The view model's context-actions interaction is bound into `OpenContextMenuInteraction`,
 * whose setter weak-subscribes `OpenContextMenu` to it. When the interaction fires, that handler
 * anchors a `PopupMenu` on the row at the given adapter position. It gives each menu item the
 * index of its action as its id. `OnMenuItemClick` turns the id back into that action's entity and
 * type and passes them to the bound `MenuItemSelectedCommand`.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Data.Entities.Documents;
using Assistant.EventArgs;
using Assistant.Facades.Observable;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Abstract.ContextActions.Items;
using Assistant.ViewModel.Abstract.Documents.Filtering;
using Assistant.ViewModel.Abstract.Documents.Sorting;
using Assistant.ViewModel.Documents.ContextActions;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using static Android.Views.View;
using static Android.Widget.PopupMenu;
using PopupMenu = Android.Widget.PopupMenu;

namespace Assistant.Droid.Views.Fragments.Abstract
{
    public abstract class ContextActionsAwareItemsFragment<TEntity, TObservableItemsFacade,
        TFilteringStateViewModel, TSortStateViewModel, TViewModel, TRemovableItemViewModel, TActionType>
        : RemovableItemsFragment<TViewModel, TRemovableItemViewModel, TRemovableItemViewModel>
        where TEntity : class, IDocumentItemEntity<TActionType>
        where TObservableItemsFacade : IObservableItemsFacade<TEntity>
        where TFilteringStateViewModel : FilteringStateBaseViewModel, new()
        where TSortStateViewModel : SortStateBaseViewModel, new()
        where TViewModel : RemovableDocumentsPaginatedViewModel<TEntity, TObservableItemsFacade,
            TFilteringStateViewModel, TSortStateViewModel, TRemovableItemViewModel, TRemovableItemViewModel, TActionType>
        where TRemovableItemViewModel : GenericDocumentItemBaseViewModel<TEntity, TActionType>
        where TActionType : struct
    {
        /// <summary>
        /// Token for the weak subscription to the current interaction; it is replaced on each
        /// rebinding and disposed on destroy.
        /// </summary>
        private IDisposable _openMenuInteractionSubscription;
        private MvxInteraction<OpenDocumentsContextMenuInteractionArgs<TEntity, TActionType>> _openContextMenuInteraction;

        protected ContextActionsAwareItemsFragment(int fragmentLayoutId) : base(fragmentLayoutId)
        {
        }

        public MvxInteraction<OpenDocumentsContextMenuInteractionArgs<TEntity, TActionType>> OpenContextMenuInteraction
        {
            get => _openContextMenuInteraction;
            // The binding can assign a new interaction at any time, so the old subscription is
            // dropped before the new one is taken. Assigning null leaves no subscription at all.
            set
            {
                if (_openContextMenuInteraction != null)
                    DisposeOpenContextMenuInteractionSubscription();

                _openContextMenuInteraction = value;

                _openMenuInteractionSubscription = _openContextMenuInteraction?
                    .WeakSubscribe(OpenContextMenu);
            }
        }

        /// <summary>
        /// Receives a `ContextMenuItemSelectedArgs` from `OnMenuItemClick`; it is set through the
        /// binding in `CreateBindings`.
        /// </summary>
        public ICommand MenuItemSelectedCommand { get; set; }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // Both targets come from `ContextActionsAwareViewModel` on the view model rather than
            // from the view model itself.
            bindingSet.Bind(this).For(v => v.MenuItemSelectedCommand).To(vm => vm.ContextActionsAwareViewModel.MenuItemSelectedCommand);
            bindingSet.Bind(this).For(v => v.OpenContextMenuInteraction).To(vm =>
                vm.ContextActionsAwareViewModel.OpenContextMenuInteraction);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Ends the subscription so that a late interaction cannot reach a destroyed fragment's
            // `RecyclerView`.
            DisposeOpenContextMenuInteractionSubscription();
        }

        private void DisposeOpenContextMenuInteractionSubscription()
        {
            _openContextMenuInteraction = null;
            _openMenuInteractionSubscription?.Dispose();
        }

        private void OpenContextMenu(object sender,
            MvxValueEventArgs<OpenDocumentsContextMenuInteractionArgs<TEntity, TActionType>> eventArgs)
        {
            List<ContextActionItemViewModel<TEntity, TActionType>> contextActions =
                eventArgs.Value.ContextActions;

            int selectedIndex = eventArgs.Value.SelectedIndex;

            // `FindViewHolderForAdapterPosition` returns null when the row is not laid out, for
            // example when it is scrolled off screen. The null-conditionals then yield null, and
            // no menu is shown.
            View touchedView = RecyclerView.FindViewHolderForAdapterPosition(selectedIndex)?.ItemView?.FindViewById(Resource.Id.container);
            if (touchedView is null)
                return;

            PopupMenu menu = new PopupMenu(Application.Context, touchedView);

            var menuObj = menu.Menu;

            // The lambda captures this call's `contextActions`, so a click maps against the same
            // list that built the menu.
            menu.MenuItemClick += (s, e) => OnMenuItemClick(e.Item, contextActions);

            // Each item id equals its list index, and disabled actions still appear but greyed
            // out. For example, actions [A, B] give items with ids 0 and 1, and tapping B yields
            // id 1, which maps back to `contextActions[1]`.
            for (int i = 0; i < contextActions.Count; i++)
            {
                var item = contextActions[i];
                menuObj.Add(0, i, 0, item.Title).SetEnabled(item.IsEnabled);
            }

            menu.Show();
        }

        private void OnMenuItemClick(IMenuItem menuItem,
            IReadOnlyList<ContextActionItemViewModel<TEntity, TActionType>> contextActions)
        {
            if (menuItem is null)
                return;

            int itemId = menuItem.ItemId;

            // The lookup relies on the ids assigned in `OpenContextMenu` being positions in this
            // same list.
            var contextActionItem = contextActions[itemId];

            ContextMenuItemSelectedArgs<TEntity, TActionType> args =
                new ContextMenuItemSelectedArgs<TEntity, TActionType>(contextActionItem.Entity, contextActionItem.Type);

            // If no command is bound, the selection is silently dropped.
            MenuItemSelectedCommand?.Execute(args);
        }
    }
}
