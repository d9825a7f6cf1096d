/*
 * Shows the details of one online order document on Android as an MvvmCross activity bound to
 * OnlineOrderDocumentDetailsViewModel: a status-colored header, a timer with a progress bar, a
 * mixed list of products, info and section rows, two action buttons and a comment shown in a
 * bottom sheet. InitView fills the view fields, the title span, the swipe helper and the bottom
 * sheet, and CreateBindings and the bound property setters depend on those fields being set. The
 * view model drives the screen through bound properties: Status repaints the status bar, and
 * IsShowingComment opens or closes the sheet. Two interactions show a snackbar or a popup menu,
 * and the chosen menu item goes back through MenuItemSelectedCommand. The status bar color saved
 * before repainting is put back in OnDestroy.
 */
namespace Assistant.Droid.Views.Activities.OnlineOrders.Details
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using Android.App;
    using Android.Content.PM;
    using Android.Graphics;
    using Android.Text.Style;
    using Android.Views;
    using Android.Widget;
    using AndroidX.RecyclerView.Widget;
    using Assistant.Converters;
    using Assistant.Data.Entities.Documents.Online.Details;
    using Assistant.Data.Enums.OnlineDocuments;
    using Assistant.Data.Enums.OnlineOrders;
    using Assistant.Droid.Adapters;
    using Assistant.Droid.Bindings;
    using Assistant.Droid.Callbacks;
    using Assistant.Droid.ViewHolders.OnlineOrders;
    using Assistant.Droid.ViewHolders.OnlineOrders.Preview;
    using Assistant.Droid.Views.Activities.Abstract;
    using Assistant.EventArgs;
    using Assistant.Extensions;
    using Assistant.Resources;
    using Assistant.ViewModel.OnlineOrders.Preview;
    using Assistant.ViewModel.OnlineOrders.Preview.Items;
    using RENRILIO.UI.Platforms.Droid.Extensions;
    using global::Android.Content.Res;
    using global::Android.Text;
    using Google.Android.Material.BottomSheet;
    using Google.Android.Material.Button;
    using Google.Android.Material.ProgressIndicator;
    using Google.Android.Material.Snackbar;
    using MvvmCross.Base;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.Commands;
    using MvvmCross.Plugin.Color.Platforms.Android.Binding;
    using MvvmCross.Platforms.Android.Binding;
    using MvvmCross.Platforms.Android.Presenters.Attributes;
    using MvvmCross.Platforms.Android.Views;
    using MvvmCross.ViewModels;
    using MvvmCross.WeakSubscription;
    using Xamarin.Essentials;

    /// <summary>
    ///     Экран для просмотра детализации документа
    /// </summary>
    [MvxActivityPresentation]
    [Activity(
        Theme = "@style/AppTheme",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class OnlineOrderDocumentDetailsActivity : AssistantBaseActivity<OnlineOrderDocumentDetailsViewModel>
    {
        /// <summary>
        /// Scale of the progress bar. The bound UsedTimePercentage is multiplied by 100 before it
        /// is assigned, so a value of 0.35 shows as 35 out of this maximum.
        /// </summary>
        private const int MaxProgressBarValue = 100;

        /// <summary>
        /// Built in the constructor so it already exists when the bindings set its ActionText and
        /// DeleteText. It is attached to the recycler view in SetRecyclerViewSwipeHandler.
        /// </summary>
        private readonly SwipeToActionCallback<global::Assistant.ViewModel.OnlineOrders.Preview.Items.OnlineDocumentDetailsProductItemViewModel> _swipeToActionCallback;
        /// <summary>
        /// Span passed to the title converter in CreateBindings. InitResources builds it during
        /// InitView.
        /// </summary>
        private TextAppearanceSpan _documentNameSpan;
        /// <summary>
        /// Status bar color read just before SetStatusBarColor repaints the bar. OnDestroy writes
        /// it back.
        /// </summary>
        private int _previousStatusBarColor;

        private FrameLayout _headerLayout;
        private ImageButton _backButton;
        private ImageButton _moreButton;
        private TextView _titleTextView;
        private TextView _timerTextView;
        private LinearProgressIndicator _progressIndicatorView;
        private MvvmCross.DroidX.RecyclerView.MvxRecyclerView _recyclerView;

        private LinearLayout _actionButtonsContainer;
        private MaterialButton _secondaryActionButton;
        private MaterialButton _primaryActionButton;

        private TextView _comment1CTitleTextView;
        private TextView _comment1CTextView;
        private MaterialButton _comment1CCloseButton;
        private View _comment1CBackgroundView;

        private OnlineOrderDocumentStatus _status;
        private IMvxInteraction _barcodeCopiedInteraction;
        private IDisposable _barcodeCopiedInteractionSubscription;
        private BottomSheetBehavior _bottomSheetBehavior;
        private bool _isShowingComment;
        /// <summary>
        /// Registered on the bottom sheet behavior. Its StateChanged event reaches
        /// OnBottomSheetStateChanged through a weak subscription.
        /// </summary>
        private NotifiableBottomSheetCallback _bottomSheetCallback;
        private MvxInteraction<OpenDocumentsContextMenuInteractionArgs<OnlineOrderDetailsEntity, OnlineOrderRequestQuickActions>> _openContextMenuInteraction;
        private MvxValueEventSubscription<OpenDocumentsContextMenuInteractionArgs<OnlineOrderDetailsEntity, OnlineOrderRequestQuickActions>> _openMenuInteractionSubscription;

        public OnlineOrderDocumentDetailsActivity() : base(Resource.Layout.activity_documentonlineorderdetails)
        {
            // The left and right swipe flags are combined with a bitwise OR and passed to the
            // callback.
            _swipeToActionCallback = new SwipeToActionCallback<global::Assistant.ViewModel.OnlineOrders.Preview.Items.OnlineDocumentDetailsProductItemViewModel>(0, ItemTouchHelper.Left | ItemTouchHelper.Right);
            _swipeToActionCallback.ActionBackgroundColor = Color.ParseColor("#FBAE2B");
        }

        /// <summary>
        ///     Запрос на открытие меню действий
        /// </summary>
        public MvxInteraction<OpenDocumentsContextMenuInteractionArgs<OnlineOrderDetailsEntity, OnlineOrderRequestQuickActions>> OpenContextMenuInteraction
        {
            get => _openContextMenuInteraction;
            // Any earlier interaction and its subscription are released before the new interaction
            // is subscribed, so OpenContextMenu is attached to only the latest interaction.
            set
            {
                if (_openContextMenuInteraction is not null)
                {
                    DisposeOpenContextMenuInteractionSubscription();
                }

                _openContextMenuInteraction = value;
                // The returned subscription is kept so it can be disposed later. Disposing it
                // stops OpenContextMenu from being called.
                _openMenuInteractionSubscription = _openContextMenuInteraction.WeakSubscribe(OpenContextMenu);
            }
        }

        /// <summary>
        ///     Команда выбора пункта меню
        /// </summary>
        public ICommand MenuItemSelectedCommand { get; set; }

        private void DisposeOpenContextMenuInteractionSubscription()
        {
            // Clears the interaction reference and disposes its subscription. The property setter
            // then assigns the new pair.
            _openContextMenuInteraction = null;
            _openMenuInteractionSubscription?.Dispose();
        }

        /// <summary>
        ///     Статус документа
        /// </summary>
        public OnlineOrderDocumentStatus Status
        {
            get => _status;
            // Runs whenever the binding pushes a status. SetStatusBarColor reads ViewModel.Status
            // rather than this value.
            set
            {
                _status = value;
                SetStatusBarColor();
                // The indicator color is set to white on every status change. The track color is
                // bound separately through EnumToColorConverter.
                _progressIndicatorView.SetIndicatorColor(Resource.Color.color_white.GetColor().ToArgb());
            }
        }

        /// <inheritdoc />
        public IMvxInteraction BarcodeCopiedInteraction
        {
            get => _barcodeCopiedInteraction;
            // Uses the same replace-then-subscribe pattern as OpenContextMenuInteraction. Each
            // Requested event shows a long snackbar on the recycler view with the copied-barcode
            // text.
            set
            {
                if (_barcodeCopiedInteractionSubscription != null)
                {
                    DisposeBarcodeCopiedInteractionSubscription();
                }
                _barcodeCopiedInteraction = value;
                _barcodeCopiedInteractionSubscription = _barcodeCopiedInteraction.WeakSubscribe(
                    nameof(_barcodeCopiedInteraction.Requested),
                    (s, e) => Snackbar.Make(_recyclerView, Strings.OnlineOrderDetailsBarcodeTitleCopied, Snackbar.LengthLong).Show());
            }
        }

        /// <summary>
        ///     Показывает комментарий
        /// </summary>
        public bool IsShowingComment
        {
            get => _isShowingComment;
            set
            {
                _isShowingComment = value;
                // The sheet state and the dimmed background change together. False collapses the
                // sheet, which the zero peek height hides, and Gone removes the background from
                // the layout.
                _bottomSheetBehavior.State = _isShowingComment ? BottomSheetBehavior.StateExpanded : BottomSheetBehavior.StateCollapsed;
                _comment1CBackgroundView.Visibility = _isShowingComment ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // Subscriptions are released only on the managed disposal path.
            if (disposing)
            {
                DisposeBarcodeCopiedInteractionSubscription();
            }

            base.Dispose(disposing);
        }

        /// <inheritdoc />
        protected override void OnDestroy()
        {
            // Window can be null here, hence the null-conditional call.
            Window?.SetStatusBarColor(new Color(_previousStatusBarColor));

            base.OnDestroy();
        }

        /// <inheritdoc />
        protected override void InitView()
        {
            base.InitView();

            // These fields are dereferenced by CreateBindings and by the bound setters. For
            // example, the Status setter uses _progressIndicatorView and IsShowingComment uses
            // _comment1CBackgroundView.
            _headerLayout = FindViewById<FrameLayout>(Resource.Id.headerLayout);
            _backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            _moreButton = FindViewById<ImageButton>(Resource.Id.moreButton);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _timerTextView = FindViewById<TextView>(Resource.Id.timerTextView);
            _progressIndicatorView = FindViewById<LinearProgressIndicator>(Resource.Id.progressIndicatorView);
            _recyclerView = FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.recyclerView);
            _secondaryActionButton = FindViewById<MaterialButton>(Resource.Id.secondaryActionButton);
            _primaryActionButton = FindViewById<MaterialButton>(Resource.Id.primaryActionButton);
            _actionButtonsContainer = FindViewById<LinearLayout>(Resource.Id.actionButtonsContainer);
            _comment1CTitleTextView = FindViewById<TextView>(Resource.Id.comment1CTitleTextView);
            _comment1CTextView = FindViewById<TextView>(Resource.Id.comment1CTextView);
            _comment1CCloseButton = FindViewById<MaterialButton>(Resource.Id.comment1CCloseButton);
            _comment1CBackgroundView = FindViewById<View>(Resource.Id.comment1CBackgroundView);

            // The title span must exist before the bindings pass it to the converter. The swipe
            // helper needs the recycler view found above, and the bottom sheet must be set up
            // before IsShowingComment is first bound.
            InitResources();
            SetRecyclerViewSwipeHandler();
            InitBottomSheetBehaviour();
            _progressIndicatorView.Max = MaxProgressBarValue;
        }

        /// <inheritdoc />
        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<OnlineOrderDocumentDetailsViewModel>, OnlineOrderDocumentDetailsViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(this).For(v => v.BarcodeCopiedInteraction).To(vm => vm.BarcodeCopiedInteraction).OneWay();

            // The header background color comes from Status through EnumToColorConverter. The
            // timer text color below uses the same converter with the parameter true.
            bindingSet.Bind(_headerLayout)
                      .For(v => v.BindBackgroundColor())
                      .To(vm => vm.Status)
                      .WithConversion<EnumToColorConverter>();

            bindingSet.Bind(_backButton)
                      .To(vm => vm.CloseCommand);

            // The title is turned into a spannable string, with _documentNameSpan given as the
            // converter parameter.
            bindingSet.Bind(_titleTextView)
                      .For(v => v.BindTextFormatted())
                      .To(vm => vm.Title)
                      .WithConversion<RENRILIO.UI.Platforms.Droid.Converters.StringToSpannableStringConverter>(new Java.Lang.Object[] { _documentNameSpan });

            bindingSet.Bind(_timerTextView)
                      .For(v => v.Text)
                      .To(vm => vm.ProcessDocument.TimerText);

            bindingSet.Bind(_timerTextView)
                      .For(v => v.BindTextColor())
                      .To(vm => vm.Status)
                      .WithConversion<EnumToColorConverter>(true);

            bindingSet.Bind(this).For(v => v.Status).To(vm => vm.Status);

            bindingSet.Bind(_progressIndicatorView)
                      .For(v => v.BindLinearProgressTrackColor())
                      .To(vm => vm.Status)
                      .WithConversion<EnumToColorConverter>();

            // Only the forward conversion is supplied. The cast truncates, so 0.5 gives 50 and
            // 0.999 gives 99.
            bindingSet.Bind(_progressIndicatorView)
                      .For(v => v.Progress)
                      .To(vm => vm.ProcessDocument.UsedTimePercentage)
                      .WithConversion<LinearProgressIndicator, OnlineOrderDocumentDetailsViewModel, double, int>(
                          value => (int)(value * 100),
                          null);

            // The swipeable single-selection adapter treats product items as its default type,
            // with cell_online_order_product_cell as their layout. Document info items and section
            // headers each get their own layout and view holder.
            bindingSet.Bind(_recyclerView
                          .BindMultiItems<SwipeableActionSingleSelectionAdapter<global::Assistant.ViewModel.OnlineOrders.Preview.Items.OnlineDocumentDetailsProductItemViewModel>, global::Assistant.ViewModel.OnlineOrders.Preview.Items.OnlineDocumentDetailsProductItemViewModel, OnlineOrderProductItemViewHolder>(
                              BindingContext,
                              Resource.Layout.cell_online_order_product_cell)
                          .BindItem<OnlineOrderDocumentInfoItemViewModel, OnlineOrderDocumentInfoItemViewHolder>(Resource.Layout.cell_online_order_document_info_cell)
                          .BindItem<global::Assistant.ViewModel.OnlineOrders.Preview.Items.SectionItemViewModel, ProductHeaderItemViewHolder>(Resource.Layout.cell_online_order_product_header_cell))
                      .For(v => v.ItemsSource)
                      .To(vm => vm.ItemsCollection);

            // The adapter is created by the BindMultiItems call above, so this binding must come
            // after it.
            bindingSet.Bind(_recyclerView.Adapter)
                      .For(v => v.ItemClick)
                      .To(vm => vm.SelectItemCommand);

            // Hiding the container hides both action buttons. The secondary button also has its
            // own visibility binding inside it.
            bindingSet.Bind(_actionButtonsContainer)
                      .For(v => v.BindVisible())
                      .To(vm => vm.ProcessDocument.IsPrimaryContextActionVisible);

            bindingSet.Bind(_primaryActionButton)
                      .For(v => v.Enabled)
                      .To(vm => vm.ProcessDocument.CanExecutePrimaryContextAction);

            bindingSet.Bind(_primaryActionButton)
                      .To(vm => vm.ProcessDocument.PrimaryContextActionCommand);

            bindingSet.Bind(_primaryActionButton)
                      .For(v => v.Text)
                      .To(vm => vm.ProcessDocument.PrimaryActionName);

            bindingSet.Bind(_secondaryActionButton)
                      .For(v => v.BindVisible())
                      .To(vm => vm.ProcessDocument.IsSecondaryContextActionVisible);

            bindingSet.Bind(_secondaryActionButton)
                      .For(v => v.Enabled)
                      .To(vm => vm.ProcessDocument.CanExecuteSecondaryContextAction);

            bindingSet.Bind(_secondaryActionButton)
                      .To(vm => vm.ProcessDocument.SecondaryContextActionCommand);

            bindingSet.Bind(_secondaryActionButton)
                      .For(v => v.Text)
                      .To(vm => vm.ProcessDocument.SecondaryActionName);

            // Both swipe labels come from localized strings, not from the view model.
            bindingSet.Bind(_swipeToActionCallback)
                      .For(v => v.ActionText)
                      .ToLocalizationId(nameof(Strings.OnlineOrderProductStatusToCollect));

            bindingSet.Bind(_swipeToActionCallback)
                      .For(v => v.DeleteText)
                      .ToLocalizationId(nameof(Strings.OnlineOrdersCanceled));

            // HasComment1C drives the IsShowingComment setter, which expands or collapses the
            // sheet.
            bindingSet.Bind(this).For(v => v.IsShowingComment).To(vm => vm.HasComment1C);
            bindingSet.Bind(_comment1CTitleTextView).For(v => v.Text).ToLocalizationId(nameof(global::Assistant.Resources.Strings.OnlineOrder1CCommentTitle));
            bindingSet.Bind(_comment1CTextView).For(v => v.Text).To(vm => vm.Comment1C);
            bindingSet.Bind(_comment1CCloseButton).To(vm => vm.CloseCommentCommand);
            bindingSet.Bind(_comment1CCloseButton).For(v => v.Text).ToLocalizationId(nameof(global::Assistant.Resources.Strings.GotItTitle));
            // The menu command and the interaction come from the nested
            // ContextActionsAwareViewModel. The more button runs ToggleMenuCommand, the view model
            // raises the interaction, and OpenContextMenu builds the popup.
            bindingSet.Bind(this).For(v => v.MenuItemSelectedCommand).To(vm => vm.ContextActionsAwareViewModel.MenuItemSelectedCommand);
            bindingSet.Bind(_moreButton).To(vm => vm.ToggleMenuCommand);
            bindingSet.Bind(this)
                      .For(v => v.OpenContextMenuInteraction)
                      .To(vm => vm.ContextActionsAwareViewModel.OpenContextMenuInteraction);
        }

        private void SetStatusBarColor()
        {
            var window = Window;

            if (window is not null)
            {
                // The current color is captured before it is overwritten, so OnDestroy can restore
                // it.
                _previousStatusBarColor = window.StatusBarColor;
                // The color comes from the status extension and falls back to a color resource
                // when GetColor returns null.
                var color = ViewModel.Status.GetColor()?.ToPlatformColor() ?? Resource.Color.color_accordion_title_background.GetColor();
                // Android applies a status bar color only when the window draws system bar
                // backgrounds and the status bar is not translucent, hence these two flag changes.
                window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                window?.SetStatusBarColor(color);
            }
        }

        private void InitResources()
        {
            // Medium font, bold, with the size taken from a dimension resource. Both color lists
            // are null, so the span does not change the text color.
            _documentNameSpan = new TextAppearanceSpan("@font/roboto_medium", TypefaceStyle.Bold, Resource.Dimension.text_size_12.GetIntDimen(), null, null);
        }

        private void SetRecyclerViewSwipeHandler()
        {
            // ItemTouchHelper sends swipe gestures on the recycler rows to _swipeToActionCallback.
            var helper = new ItemTouchHelper(_swipeToActionCallback);
            helper.AttachToRecyclerView(_recyclerView);
        }

        /// <summary>
        /// Releases the barcode subscription and also the context-menu interaction and its
        /// subscription. Dispose relies on this method to release both.
        /// </summary>
        private void DisposeBarcodeCopiedInteractionSubscription()
        {
            _barcodeCopiedInteractionSubscription?.Dispose();
            _barcodeCopiedInteractionSubscription = null;

            _openContextMenuInteraction = null;
            _openMenuInteractionSubscription?.Dispose();
        }

        private void InitBottomSheetBehaviour()
        {
            var bottomSheetComment = FindViewById<LinearLayout>(Resource.Id.containerCommentLayout);

            // BottomSheetBehavior.From throws if the view's layout params do not hold a
            // BottomSheetBehavior.
            _bottomSheetBehavior = BottomSheetBehavior.From(bottomSheetComment);
            _bottomSheetBehavior.Hideable = true;
            // With FitToContents off, the sheet has a half-expanded state. The 0.99 ratio places
            // that state almost at full height.
            _bottomSheetBehavior.FitToContents = false;
            _bottomSheetBehavior.HalfExpandedRatio = 0.99f;

            // Should be always zero for proper work of recycler view swipe
            _bottomSheetBehavior.SetPeekHeight(0, false);

            _bottomSheetCallback = new NotifiableBottomSheetCallback();
            // The subscription is made before the callback is added to the behavior, so no state
            // change is missed.
            _bottomSheetCallback.WeakSubscribe<NotifiableBottomSheetCallback, Assistant.Droid.EventArgs.BottomSheetStateEventArgs>(nameof(_bottomSheetCallback.StateChanged), OnBottomSheetStateChanged);
            _bottomSheetBehavior.AddBottomSheetCallback(_bottomSheetCallback);
        }

        private void OnBottomSheetStateChanged(object sender, Assistant.Droid.EventArgs.BottomSheetStateEventArgs e)
        {
            // Only the collapsed state is handled. Dragging the sheet down therefore runs the same
            // CloseCommentCommand as the close button.
            if (e.State == BottomSheetBehavior.StateCollapsed)
            {
                // If the DataContext is not this view model type, nothing is executed.
                if (DataContext is OnlineOrderDocumentDetailsViewModel vm)
                {
                    vm.CloseCommentCommand.ExecuteAsync();
                }
            }
        }

        private void OpenContextMenu(object sender, MvxValueEventArgs<OpenDocumentsContextMenuInteractionArgs<OnlineOrderDetailsEntity, OnlineOrderRequestQuickActions>> eventArgs)
        {
            // contextActions is captured by the click handler below, so menu item ids can be
            // mapped back into this same list.
            var contextActions = eventArgs.Value.ContextActions;
            _ = eventArgs.Value.SelectedIndex;

            // The popup is built with the application context and anchored to the more button.
            var popup = new PopupMenu(Application.Context, _moreButton);
            var menu = popup.Menu;
            // A new handler is attached to each new popup. Each handler is tied to the list
            // captured for that popup.
            popup.MenuItemClick += (s, e) => OnMenuItemClick(e.Item, contextActions);

            for (var i = 0; i < contextActions.Count; i++)
            {
                var action = contextActions[i];
                // Each item's id is its index in the list, with group and order both 0. For
                // example, three actions get ids 0, 1 and 2. Disabled actions are still shown but
                // cannot be picked.
                menu.Add(0, i, 0, action.Title).SetEnabled(action.IsEnabled);
            }

            popup.Show();
        }

        private void OnMenuItemClick(IMenuItem menuItem, IReadOnlyList<global::Assistant.ViewModel.Documents.ContextActions.ContextActionItemViewModel<OnlineOrderDetailsEntity, OnlineOrderRequestQuickActions>> contextActions)
        {
            // A null item is ignored.
            if (menuItem is null)
            {
                return;
            }

            // The id was set to the list index in OpenContextMenu. Tapping the second item gives
            // ItemId 1, which selects contextActions[1].
            var selectedItemIndex = menuItem.ItemId;
            var selectedItem = contextActions[selectedItemIndex];
            var selectedItemArgs = new global::Assistant.EventArgs.ContextMenuItemSelectedArgs<OnlineOrderDetailsEntity, OnlineOrderRequestQuickActions>(
                selectedItem.Entity,
                selectedItem.Type);
            // The entity and action type are wrapped and passed on. If the command has not been
            // bound, nothing happens.
            MenuItemSelectedCommand?.Execute(selectedItemArgs);
        }
    }
}
