/*
 * Android screen that shows a client's details as paged tabs and adds a documents toolbar: a
 * selected-count label, an add-action button and a floating context menu. InitView finds the
 * toolbar views and creates the context-menu overlay, and CreateBindings then ties them to
 * ClientInfoRootViewModel and its DocumentsViewModel and ContextActionsViewModel. The view model
 * asks the overlay to open the menu, the overlay places it next to the action button through
 * GetLayoutParamsFunc, and a chosen item goes back through MenuItemSelectedCommand. The overlay's
 * menu is removed on pause and the overlay is disposed with the activity.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using Assistant.Data.Enums.ClientForm;
using Assistant.Droid.Bindings;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Droid.Views.Controls.ContextActions;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Crm.ClientForm;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.ViewModel;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;

namespace Assistant.Droid.Views.Activities.Crm
{
    [MvxActivityPresentation]
    [Activity(Label = nameof(ClientInfoRootActivity))]
    public class ClientInfoRootActivity : PagerDetailsBaseActivity<ClientInfoRootViewModel, ChildViewModel<ClientFormEventArgs>, ClientFormEventArgs>
    {
        private TextView _countTextView;
        private ImageButton _actionButton;
        private ContextActionsAwareView<Data.Entities.ContextActions.IGenericContextActionEntity<ClientFormContextActionType>, ViewModel.Abstract.ContextActions.Items.EnumContextActionItemViewModel<ClientFormContextActionType>, Assistant.EventArgs.OpenContextMenuInteractionArgs<Data.Entities.ContextActions.IGenericContextActionEntity<ClientFormContextActionType>, ViewModel.Abstract.ContextActions.Items.EnumContextActionItemViewModel<ClientFormContextActionType>, ClientFormContextActionType>, ClientFormContextActionType> _contextActionsAwareView;

        /// <summary>
        /// Back presses go to the view model's CloseCommand with false instead of the default back
        /// handling, so the view model decides whether to leave. Nothing happens while ViewModel is
        /// null, and the returned task is not awaited.
        /// </summary>
        public override void OnBackPressed()
        {
            ((PageViewModel)ViewModel)?.CloseCommand.ExecuteAsync(false);
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Relies on InitView having already created the overlay, so a menu left open is
            // removed when the screen goes to the background.
            _contextActionsAwareView.RemoveMenu();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check covers disposal before InitView has created the overlay.
                _contextActionsAwareView?.Dispose(disposing);
            }
            base.Dispose(disposing);
        }

        protected override void InitView()
        {
            base.InitView();

            _countTextView = FindViewById<TextView>(Resource.Id.textViewCount);
            _actionButton = FindViewById<ImageButton>(Resource.Id.imageButtonAction);
            // The overlay is attached to the window's root decor view so the menu can float above
            // all page content, and it is positioned by GetLayoutParamsFunc.
            _contextActionsAwareView = new ContextActionsAwareView<Data.Entities.ContextActions.IGenericContextActionEntity<ClientFormContextActionType>, ViewModel.Abstract.ContextActions.Items.EnumContextActionItemViewModel<ClientFormContextActionType>, Assistant.EventArgs.OpenContextMenuInteractionArgs<Data.Entities.ContextActions.IGenericContextActionEntity<ClientFormContextActionType>, ViewModel.Abstract.ContextActions.Items.EnumContextActionItemViewModel<ClientFormContextActionType>, ClientFormContextActionType>, ClientFormContextActionType>(Window.DecorView.RootView as ViewGroup, GetLayoutParamsFunc);

            _countTextView.Visibility = ViewStates.Visible;
            _actionButton.SetImageDrawable(AndroidX.Core.Content.ContextCompat.GetDrawable(this, Resource.Drawable.ic_document_add_enable));
        }

        protected override void CreateBindings(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<IMvxAndroidView<ClientInfoRootViewModel>, ClientInfoRootViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(_countTextView)
                .To(vm => vm.DocumentsViewModel.SelectedItemsCount);

            // The back button's tint switches between orange and red as
            // DocumentsViewModel.HasChanges flips.
            bindingSet.Bind(BackButton)
                .For(v => v.BindTint())
                .To(vm => vm.DocumentsViewModel.HasChanges)
                .WithBoolConversion(Resource.Color.orange_500.GetColor(), Resource.Color.red_500.GetColor());

            bindingSet.Bind(TitleTextView)
                .ToLocalizationId("BuyerProfileTitle");

            bindingSet.Bind(_actionButton)
                .To(vm => vm.OpenContextMenuCommand);

            // The add-document button only shows on the documents tab.
            bindingSet.Bind(_actionButton)
                .For(v => v.BindHidden())
                .To(vm => vm.IsNotDocumentsTab);

            // The view model raises this interaction to open the menu, and the overlay forwards a
            // picked item to the command bound below.
            bindingSet
                .Bind(_contextActionsAwareView)
                .For(v => v.OpenContextMenuInteraction)
                .To(vm => vm.ContextActionsViewModel.OpenContextMenuInteraction);

            bindingSet
                .Bind(_contextActionsAwareView)
                .For(v => v.MenuItemSelectedCommand)
                .To(vm => vm.ContextActionsViewModel.MenuItemSelectedCommand);
        }

        /// <summary>
        /// Places the menu's right edge at the action button's left edge, level with its top. For
        /// example, with the button at window x 900, y 120 and a 300 px menu width, TopMargin is
        /// 120 and MarginStart is 600.
        /// </summary>
        private FrameLayout.LayoutParams GetLayoutParamsFunc(OpenContextMenuInteractionArgs<Data.Entities.ContextActions.IGenericContextActionEntity<ClientFormContextActionType>, ViewModel.Abstract.ContextActions.Items.EnumContextActionItemViewModel<ClientFormContextActionType>, ClientFormContextActionType> args)
        {
            var location = new int[2];
            _actionButton.GetLocationInWindow(location);
            var width = Resource.Dimension.context_menu_width.GetIntDimen();
            return new FrameLayout.LayoutParams(width, ViewGroup.LayoutParams.WrapContent)
            {
                TopMargin = location[1],
                MarginStart = location[0] - width
            };
        }
    }
}
