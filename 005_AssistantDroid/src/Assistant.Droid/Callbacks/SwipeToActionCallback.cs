/*
 * Extends the swipe-to-delete callback so a row can be swiped left to remove it or right to run an
 * item action, as the adapter allows for each row. Swipe directions and swipe handling go through
 * SwipeableActionSingleSelectionAdapter; under any other adapter, rows cannot be swiped at all. On
 * a right swipe the base first paints its delete background, then this class paints the action
 * background with its text or icon over it.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Adapters;
using Assistant.ViewModel.Abstract;
using RENRILIO.Extensions;
using RENRILIO.UI.Platforms.Droid.Extensions;

namespace Assistant.Droid.Callbacks;

public class SwipeToActionCallback<TItemViewModel>: SwipeToDeleteCallback<TItemViewModel>
    where TItemViewModel : IObservableItemViewModel
{
    private string _actionText;
    private Color _actionBackgroundColor;
    private Drawable _actionIcon;
    private GradientDrawable _actionBackground;
    private StaticLayout _actionTextStaticLayout;

    /// <summary>
    /// The initializer runs before the base constructor, so the action background built in this
    /// constructor already has this radius for its left corners.
    /// </summary>
    public override int Radius { get; set; } = Resource.Dimension.base_text_size.GetIntDimen();

    public SwipeToActionCallback(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {

    }

    public SwipeToActionCallback(int dragsDirs = 0, int swipeDirs = ItemTouchHelper.Left | ItemTouchHelper.Right)
        : base (dragsDirs, swipeDirs)
    {
        // Both setters build ready-to-draw objects: the colored background and the white-tinted
        // icon.
        ActionBackgroundColor = Resource.Color.button_primary.GetColor();
        ActionIcon = ContextCompat.GetDrawable(Application.Context, Resource.Drawable.arrow_up_down);
    }

    public string ActionText
    {
        get => _actionText;
        set => SetActionText(value);
    }

    public Drawable ActionIcon
    {
        get => _actionIcon;
        set => SetActionIcon(value);
    }

    public Color ActionBackgroundColor
    {
        get => _actionBackgroundColor;
        set => StyleActionBackground(value);
    }

    public override int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
    {
        var canRemove = false;
        var canPerformAction = false;

        if (recyclerView.GetAdapter() is SwipeableActionSingleSelectionAdapter<TItemViewModel> adapter)
        {
            canRemove = adapter.CanRemoveItemAt(viewHolder.AbsoluteAdapterPosition);
            canPerformAction = adapter.CanPerformItemActionAt(viewHolder.AbsoluteAdapterPosition);
        }

        var dragFlags = 0;

        // Left swipes mean remove and right swipes mean the action; a row that allows neither
        // returns 0 and cannot be swiped.
        if (canRemove && canPerformAction)
        {
            dragFlags = ItemTouchHelper.Left | ItemTouchHelper.Right;
        }
        else if (canRemove)
        {
            dragFlags = ItemTouchHelper.Left;
        }
        else if (canPerformAction)
        {
            dragFlags = ItemTouchHelper.Right;
        }

        return dragFlags;
    }

    //remove items when swiping
    public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int p1)
    {
        var position = viewHolder.AbsoluteAdapterPosition;
        var recyclerView = viewHolder.ItemView.Parent as RecyclerView;

        if (recyclerView != null)
        {
            var adapter = recyclerView.GetAdapter() as SwipeableActionSingleSelectionAdapter<TItemViewModel>;

            // Only an exact Left or Right direction is handled; with an adapter of another type,
            // the swipe does nothing here.
            if (p1 == ItemTouchHelper.Left)
            {
                adapter?.RemoveItemAt(position);
            }
            else if (p1 == ItemTouchHelper.Right)
            {
                adapter?.PerformItemActionAt(position);
            }
        }
    }

    public override void OnChildDraw(
        Canvas c,
        RecyclerView recyclerView,
        RecyclerView.ViewHolder viewHolder,
        float dX,
        float dY,
        int actionState,
        bool isCurrentlyActive
        )
        {
        base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);

        var itemView = viewHolder.ItemView;
        c.Save();

        if (dX > 0)
        {
            // The background reaches 48 px (12 * 4) beyond the swipe edge; for a row at Left 0
            // swiped by dX 100, it spans 0 to 148.
            _actionBackground.SetBounds(itemView.Left, itemView.Top, itemView.Left + (int)dX + _backgroundCornerOffset * _offsetCoefficient, itemView.Bottom);

            _actionBackground.Draw(c);
            // Text takes priority over the icon; the icon is drawn only when no action text is
            // set.
            if (_actionText.IsNotEmpty())
            {
                SetTextTranslation(itemView);

                // Shifts the text _textMargin in from the canvas's left edge and centers it
                // vertically using SetTextTranslation.
                c.Translate(_textMargin, _textTop);
                _actionTextStaticLayout.Draw(c);
            }
            else if (_actionIcon != null)
            {
                SetIconDimensions(_actionIcon, itemView);

                var left = _iconMargin;
                var right = _iconMargin + _actionIcon.IntrinsicWidth;

                _actionIcon.SetBounds(left, _iconTop, right, _iconBottom);
                _actionIcon.Draw(c);
            }
        }

        c.Restore();
    }

    private void SetActionIcon(Drawable drawable)
    {
        _actionIcon = drawable;
        _actionIcon.SetBounds(0, 0, _iconSize, _iconSize);
        _actionIcon.SetTint(Resource.Color.white.GetColor());
    }

    private void SetActionText(string text)
    {
        _actionText = text;
        // The layout is exactly as wide as the measured text, so it never wraps; TextPaint is
        // created by the base constructor.
        var width = (int)TextPaint.MeasureText(text);

        _actionTextStaticLayout = new StaticLayout(text, TextPaint, width, Android.Text.Layout.Alignment.AlignNormal, 1, 0, false);
    }

    private void StyleActionBackground(Color color)
    {
        _actionBackgroundColor = color;
        _actionBackground = new GradientDrawable();
        _actionBackground.SetColor(color);
        _actionBackground.SetShape(ShapeType.Rectangle);
        // Rounds only the top-left and bottom-left corners, matching a background that grows from
        // the row's left edge.
        _actionBackground.SetCornerRadii(new float[] { Radius, Radius, 0, 0, 0, 0, Radius, Radius });
    }
}
