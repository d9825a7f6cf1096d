/*
 * Shows and hides a context menu view inside a host ViewGroup when an MvvmCross interaction asks
 * for it, and passes the chosen item to a command. Setting OpenContextMenuInteraction weakly
 * subscribes to open requests. Each request toggles the menu: on first show it creates the
 * MenuView, adds it to the parent and subscribes to its item-selected event. A selection runs
 * MenuItemSelectedCommand and then hides the menu. RemoveMenu tears the view down so the next
 * request builds a new one, while Dispose only drops the subscriptions.
 */
using Android.Views;
using Assistant.EventArgs;
using Assistant.ViewModel.Abstract.ContextActions.Items;
using RENRILIO.Commands;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using System;
using System.Collections.Generic;

namespace Assistant.Droid.Views.Controls.ContextActions
{
    public class ContextActionsAwareView<TEntity, TContextItemViewModel, TInteractionArgs, TActionType>
        where TEntity : class
        where TContextItemViewModel : GenericContextActionItemViewModel<TEntity, TActionType>
        where TInteractionArgs : OpenContextMenuInteractionArgs<TEntity, TContextItemViewModel, TActionType>
        where TActionType : struct
    {
        private readonly ViewGroup _parentView;
        /// <summary>
        /// Called on every show with that request's arguments, so the menu's position and size can
        /// differ from one request to the next.
        /// </summary>
        private readonly Func<TInteractionArgs, ViewGroup.LayoutParams> _getLayoutParamsFunc;
        private MvxInteraction<TInteractionArgs> _openContextMenuInteraction;
        private MvxValueEventSubscription<TInteractionArgs> _openMenuInteractionSubscription;
        private MenuView<TEntity, TContextItemViewModel, TActionType> _menuView;
        private MvxWeakEventSubscription<MenuView<TEntity, TContextItemViewModel, TActionType>, ContextMenuItemSelectedArgs<TEntity, TActionType>>
            _menuItemSelectedSubscription;
        
        public ContextActionsAwareView(ViewGroup parentView,
            Func<TInteractionArgs, ViewGroup.LayoutParams> getLayoutParamsFunc)
        {
            _parentView = parentView;
            _getLayoutParamsFunc = getLayoutParamsFunc;
        }

        public MenuView<TEntity, TContextItemViewModel, TActionType> MenuView => _menuView;
        
        public ISafeAsyncCommand<ContextMenuItemSelectedArgs<TEntity, TActionType>> MenuItemSelectedCommand { get; set; }
        
        public MvxInteraction<TInteractionArgs> OpenContextMenuInteraction
        {
            get => _openContextMenuInteraction;
            set
            {
                // Replacing the interaction first disposes the previous subscription, so the old
                // interaction can no longer open the menu. Assigning null leaves the view with no
                // subscription.
                if (_openContextMenuInteraction != null)
                {
                    DisposeOpenContextMenuInteractionSubscription();
                }

                _openContextMenuInteraction = value;

                _openMenuInteractionSubscription = _openContextMenuInteraction?.WeakSubscribe(
                    (sender, args) => OnOpenMenuRequested(args.Value));
            }
        }

        private void InitAndShowMenu(TInteractionArgs args, 
            List<TContextItemViewModel> contextActions)
        {
            // The menu view is created once and then reused. It starts Gone and only becomes
            // visible at the end of this method, after its layout parameters are set.
            if (_menuView == null)
            {
                _menuView = new MenuView<TEntity, TContextItemViewModel, TActionType>(_parentView.Context)
                {
                    Visibility = ViewStates.Gone,
                    MenuItems = contextActions
                };
                _parentView.AddView(_menuView);
            }

            // Checked apart from the view because RemoveMenu clears this subscription. A view
            // created after a removal therefore still gets subscribed exactly once.
            if (_menuItemSelectedSubscription == null)
            {
                _menuItemSelectedSubscription = _menuView.WeakSubscribe<MenuView<TEntity, TContextItemViewModel, TActionType>, ContextMenuItemSelectedArgs<TEntity, TActionType>>(nameof(MenuView<TEntity, TContextItemViewModel, TActionType>.MenuItemSelected),
                    OnMenuItemSelected);
            }

            // Layout, items and visibility are refreshed on every show, so a reused view reflects
            // the current request rather than the one it was created for.
            _menuView.LayoutParameters = _getLayoutParamsFunc(args);
            _menuView.MenuItems = contextActions;
            _menuView.Visibility = ViewStates.Visible;
        }

        public void HideMenu()
        {
            if (_menuView != null && _menuView.Visibility == ViewStates.Visible)
            {
                _menuView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Only releases the two subscriptions; the menu view stays attached to the parent until
        /// RemoveMenu is called.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeOpenContextMenuInteractionSubscription();
                DisposeMenuItemSelectedSubscription();
            }
        }

        /// <summary>
        /// Hides, unsubscribes, detaches and disposes the menu view, then clears the field, so the
        /// next open request goes through the creation branch again.
        /// </summary>
        public void RemoveMenu()
        {
            HideMenu();
            DisposeMenuItemSelectedSubscription();
            
            _parentView?.RemoveView(_menuView);
            _menuView?.Dispose();
            _menuView = null;
        }

        private void DisposeOpenContextMenuInteractionSubscription()
        {
            _openContextMenuInteraction = null;
            _openMenuInteractionSubscription?.Dispose();
        }

        private void DisposeMenuItemSelectedSubscription()
        {
            _menuItemSelectedSubscription?.Dispose();
            _menuItemSelectedSubscription = null;
        }
        
        private void OnMenuItemSelected(object sender, ContextMenuItemSelectedArgs<TEntity, TActionType> args)
        {
            // The menu is hidden only after the command has been given the selection, whichever
            // item was picked.
            MenuItemSelectedCommand.Execute(args);
            
            HideMenu();
        }

        private void OnOpenMenuRequested(TInteractionArgs eventArgs)
        {
            var contextActions = eventArgs.ContextActions;

            // Acts as a toggle: a request that arrives while the menu is visible closes it instead
            // of reopening it with the new actions.
            if (_menuView == null || _menuView.Visibility == ViewStates.Gone)
            {
                InitAndShowMenu(eventArgs, contextActions);

                return;
            }

            HideMenu();
        }
    }
}
