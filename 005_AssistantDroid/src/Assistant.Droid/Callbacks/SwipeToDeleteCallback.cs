/*
 * ItemTouchHelper callback that removes a list row when it is swiped and paints a colored
 * background with delete text or an icon under the row. Rows cannot be dragged, and swipe
 * permission and removal go through SwipeableSingleSelectionRecyclerAdapter; under any other
 * adapter, rows cannot be swiped. Setters prepare the drawing objects, and OnChildDraw only
 * positions and draws them each frame through protected fields that SwipeToActionCallback also
 * uses.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Adapters;
using Assistant.ViewModel.Abstract;
using RENRILIO.Extensions;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Application = Android.App.Application;
using Color = Android.Graphics.Color;
using Math = System.Math;

namespace Assistant.Droid.Callbacks;

public class SwipeToDeleteCallback<TItemViewModel> : ItemTouchHelper.SimpleCallback
    where TItemViewModel : IRemovableItemViewModel
{
    /// <summary>
    /// Together with _backgroundCornerOffset, this extends the swiped background 12 * 4 = 48 px
    /// past the row's moving edge.
    /// </summary>
    protected const int _offsetCoefficient = 4;
    protected const int _backgroundCornerOffset = 12;

    private string _deleteText;
    private Color _deleteBackgroundColor;
    private Color _defaultTextColor = Resource.Color.white.GetColor();
    private StaticLayout _deleteTextStaticLayout;
    
    protected int _iconSize = Resource.Dimension.icon_size.GetIntDimen();
    /// <summary>
    /// Set by SetIconDimensions and SetTextTranslation just before each draw, so these fields hold
    /// only the values for the last row drawn.
    /// </summary>
    protected int _iconMargin;
    protected int _iconTop;
    protected int _iconBottom;
    protected int _textTop;
    protected int _textMargin = Resource.Dimension.invoice_horizontal_padding.GetIntDimen();
    protected int _textSize = Resource.Dimension.download_progress_size.GetIntDimen();
    protected Drawable _deleteIcon;
    protected GradientDrawable _deleteBackground;
    protected TextPaint TextPaint;

    public SwipeToDeleteCallback(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {

    }

    public SwipeToDeleteCallback(int dragsDirs = 0, int swipeDirs = ItemTouchHelper.Left | ItemTouchHelper.Right)
        : base(dragsDirs, swipeDirs)
    {
        InitTextPaint();

        DeleteBackgroundColor = Resource.Color.button_danger.GetColor();
        DeleteIcon = ContextCompat.GetDrawable(Application.Context, Resource.Drawable.delete);
    }

    public virtual int Radius { get; set; }
    public string DeleteText
    {
        get => _deleteText;
        set => SetDeleteText(value);
    }

    public Drawable DeleteIcon
    {
        get => _deleteIcon;
        set => SetDeleteIcon(value);
    }

    public Color DeleteBackgroundColor
    {
        get => _deleteBackgroundColor;
        set => StyleDeleteBackground(value);
    }

    public override bool OnMove(RecyclerView p0, RecyclerView.ViewHolder p1, RecyclerView.ViewHolder p2)
    {
        // Returning false means a drag never moves an item.
        return false;
    }

    public override int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
    {
        var canRemove = false;

        if (recyclerView.GetAdapter() is SwipeableSingleSelectionRecyclerAdapter<TItemViewModel> adapter)
        {
            canRemove = adapter.CanRemoveItemAt(viewHolder.AbsoluteAdapterPosition);
        }

        // Returns 0 (no swipe) when the adapter is of another type or refuses removal at that
        // position. Otherwise it returns the directions given to the constructor, which are Left
        // and Right by default.
        if (!canRemove)
        {
            return 0;
        }

        return base.GetSwipeDirs(recyclerView, viewHolder);
    }

    //remove items when swiping
    public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int p1)
    {
        // Either direction removes the row; the direction argument is not consulted.
        var position = viewHolder.AbsoluteAdapterPosition;

        if (viewHolder.ItemView.Parent is RecyclerView recyclerView)
        {
            (recyclerView.GetAdapter() as SwipeableSingleSelectionRecyclerAdapter<TItemViewModel>)?.RemoveItemAt(position);
        }
    }

    public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
    {
        base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);

        var itemView = viewHolder.ItemView;
        c.Save();

        if (dX > 0)
        {
            // The left corners are rounded because the background grows from the row's left edge;
            // for dX 100 on a row at Left 0, the bounds run from 0 to 148.
            _deleteBackground.SetCornerRadii(new float[] { Radius, Radius, 0, 0, 0, 0, Radius, Radius });
            _deleteBackground.SetBounds(itemView.Left, itemView.Top, itemView.Left + (int)dX + _backgroundCornerOffset * _offsetCoefficient, itemView.Bottom);

            _deleteBackground.Draw(c);
            // Text wins over the icon; the icon is drawn only when DeleteText is empty.
            if (_deleteText.IsNotEmpty())
            {
                SetTextTranslation(itemView);

                c.Translate(_textMargin, _textTop);
                _deleteTextStaticLayout.Draw(c);
            }
            else if (_deleteIcon != null)
            {
                SetIconDimensions(_deleteIcon, itemView);

                var left = _iconMargin;
                var right = _iconMargin + _deleteIcon.IntrinsicWidth;

                _deleteIcon.SetBounds(left, _iconTop, right, _iconBottom);
                _deleteIcon.Draw(c);
            }
        }
        else if (dX < 0)
        {
            // Mirrors the right swipe: for dX -100 on a row whose Right is 1080, the background
            // spans 1080 - 100 - 48 = 932 to 1080 and is rounded on its right corners.
            _deleteBackground.SetBounds(itemView.Right + (int)dX - _backgroundCornerOffset * _offsetCoefficient, itemView.Top, itemView.Right, itemView.Bottom);
            _deleteBackground.SetCornerRadii(new float[] { 0, 0, Radius, Radius, Radius, Radius, 0, 0 });
            _deleteBackground.Draw(c);

            if (_deleteText.IsNotEmpty())
            {
                SetTextTranslation(itemView);

                // Right-aligns the text by subtracting the layout width and the margin from the
                // canvas width; for example, 1080 - 200 - 40 = 840.
                var textTranslationX = c.Width - _deleteTextStaticLayout.Width - _textMargin;

                c.Translate(textTranslationX, _textTop);
                _deleteTextStaticLayout.Draw(c);
            }
            else if (_deleteIcon != null)
            {
                SetIconDimensions(_deleteIcon, itemView);

                // The icon sits one margin (twice the icon size) in from the row's right edge.
                var right = itemView.Width - _iconMargin;
                var left = right - _deleteIcon.IntrinsicWidth;

                _deleteIcon.SetBounds(left, _iconTop, right, _iconBottom);
                _deleteIcon.Draw(c);
            }
        }
        else
        {
            // With no horizontal offset, the background gets empty bounds, so nothing visible is
            // drawn.
            _deleteBackground.SetBounds(00, 0, 0, 0);
            _deleteBackground.Draw(c);
        }

        c.Restore();
    }
    
    protected void SetIconDimensions(Drawable icon, View itemView)
    {
        // Example: a row at Top 200 with Height 120 and a 48 px tall icon gives top 236 and bottom
        // 284, which centers the icon vertically.
        _iconMargin = _iconSize * 2;
        _iconTop = itemView.Top + (itemView.Height - icon.IntrinsicHeight) / 2;
        _iconBottom = _iconTop + icon.IntrinsicHeight;
    }

    private void SetDeleteIcon(Drawable drawable)
    {
        _deleteIcon = drawable;
        _deleteIcon.SetBounds(0, 0, _iconSize, _iconSize);
        _deleteIcon.SetTint(Resource.Color.white.GetColor());
    }

    protected void SetTextTranslation(View itemView)
    {
        // Centers a line of _textSize height; for example, a 120 px row with 40 px text gets 40 px
        // above the text.
        var textVerticalPadding = (itemView.Height - _textSize) / 2;
        _textTop = itemView.Top + textVerticalPadding;
    }

    private void SetDeleteText(string text)
    {
        _deleteText = text;
        var width = (int)TextPaint.MeasureText(_deleteText);
        _deleteTextStaticLayout = new StaticLayout(_deleteText, TextPaint, width, Android.Text.Layout.Alignment.AlignNormal, 1, 0, false);
    }

    private void InitTextPaint()
    {
        if (TextPaint == null)
        {
            // Created only once; the paint is anti-aliased, sized by download_progress_size and
            // colored with the white color resource.
            TextPaint = new TextPaint
            {
                AntiAlias = true,
                TextSize = _textSize,
                Color = _defaultTextColor
            };
        }
    }

    private void StyleDeleteBackground(Color color)
    {
        _deleteBackgroundColor = color;
        // A new drawable replaces the old one; its corner radii are set later in OnChildDraw,
        // according to the swipe direction.
        _deleteBackground = new GradientDrawable();
        _deleteBackground.SetColor(color);
        _deleteBackground.SetShape(ShapeType.Rectangle);
    }
}
