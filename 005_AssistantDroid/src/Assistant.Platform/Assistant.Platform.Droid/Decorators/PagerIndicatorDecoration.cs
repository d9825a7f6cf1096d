/*
 * Draws page indicator bars below a horizontally paging RecyclerView: a row of inactive bars for
 * all items, plus a wider active bar that slides between them during a swipe. GetItemOffsets
 * reserves a strip at the bottom of every item, and OnDrawOver paints into that strip after the
 * children are drawn. Dimension ids are converted to pixels once, in the constructor, from
 * application resources. The active position and swipe progress come from a LinearLayoutManager,
 * so the list must use one.
 */
using Android.Animation;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using AndroidX.RecyclerView.Widget;
using System;
using Color = Android.Graphics.Color;

namespace Assistant.Droid.Decorators
{
    public class PagerIndicatorDecoration : RecyclerView.ItemDecoration
    {
        /// <summary>
        /// Corner radius in pixels, shared by the inactive and active bars.
        /// </summary>
        private const int IndicatorBorderRadius = 15;

        private readonly int indicatorLength;
        private readonly float indicatorOffset;
        private readonly int paddingBetweenIndicatorItems;
        private readonly IInterpolator interpolator;
        private readonly Paint paint;
        private readonly Color colorActive;
        private readonly Color colorInactive;
        private readonly int spaceForIndicatorsHeight;

        /// <summary>
        /// Gets or sets from what number of elements indicators are going to be drawn. Default is 1 to 
        /// draw at least 1 indicator
        /// </summary>
        public int MinLimitToDraw { get; set; } = 1;

        /// <summary>
        /// The last three arguments are dimension resource ids, not pixel values.
        /// </summary>
        public PagerIndicatorDecoration(Color colorActive, Color colorInactive, int spaceForIndicatorsHeightDimentionId,
            int indicatorLenghtDimensionId, int itemsPaddingDimensionId)
        {
            this.colorActive = colorActive;
            this.colorInactive = colorInactive;

            this.spaceForIndicatorsHeight = Android.App.Application.Context.Resources.GetDimensionPixelSize(spaceForIndicatorsHeightDimentionId);
            this.paddingBetweenIndicatorItems = Android.App.Application.Context.Resources.GetDimensionPixelSize(itemsPaddingDimensionId);
            this.indicatorLength = Android.App.Application.Context.Resources.GetDimensionPixelSize(indicatorLenghtDimensionId);
            // The division is done on integers before the value becomes a float, so a length of 15
            // px gives an offset of 7, not 7.5. The offset is both the bar height and half the
            // width of an inactive bar.
            this.indicatorOffset = this.indicatorLength / 2;
            interpolator = new AccelerateDecelerateInterpolator();
            paint = new Paint
            {
                StrokeCap = Paint.Cap.Square
            };
            paint.SetStyle(Paint.Style.Fill);
            paint.AntiAlias = true;
        }

        public int SpaceForIndicatorsHeight
        {
            get { return spaceForIndicatorsHeight; }
        }

        // draw indicators
        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(c, parent, state);

            // An adapter must be set before the list draws, because ItemCount is read from it
            // directly.
            int itemCount = parent.GetAdapter().ItemCount;

            if (itemCount < MinLimitToDraw)
            {
                return;
            }

            // center horizontally, calculate width and subtract half from center
            var totalLength = this.indicatorLength * itemCount;
            // Example: 3 items with length 20 and padding 10 take 60 + 20 = 80 px, so on a 200 px
            // canvas the row starts at x 60.
            var paddingBetweenItems = Math.Max(0, itemCount - 1) * this.paddingBetweenIndicatorItems;
            var indicatorTotalWidth = totalLength + paddingBetweenItems;
            float indicatorStartX = GetIndicatorStartX(c, indicatorTotalWidth);

            // center vertically in the allotted space
            float indicatorPosY = c.Height - this.spaceForIndicatorsHeight / 2f;

            DrawInactiveIndicators(c, indicatorStartX, indicatorPosY, itemCount, paint, colorInactive);

            // find active page (which should be highlighted)
            LinearLayoutManager layoutManager = (LinearLayoutManager)parent.GetLayoutManager();
            // The first visible item counts as the active one. NoPosition means nothing is laid
            // out yet, so only the inactive bars are drawn.
            int activePosition = layoutManager.FindFirstVisibleItemPosition();

            if (activePosition == RecyclerView.NoPosition)
            {
                return;
            }

            // find offset of active page (if the user is scrolling)
            View activeChild = layoutManager.FindViewByPosition(activePosition);
            // During a swipe to the next page, the active child's Left moves from 0 toward -width.
            // A Left of -540 with a width of 1080 gives a raw progress of 0.5, which the
            // accelerate-decelerate curve leaves at 0.5 at its midpoint.
            int left = activeChild.Left;
            int width = activeChild.Width;

            // on swipe the active item will be positioned from [-width, 0]
            // interpolate offset for smooth animation
            float progress = this.interpolator.GetInterpolation(left * -1 / (float)width);

            DrawHighlights(c, indicatorStartX, indicatorPosY, activePosition, progress, itemCount, this.paint, this.colorActive);
        }

        /// <summary>
        /// Virtual so a subclass can place the row differently; the default centers it horizontally
        /// on the canvas.
        /// </summary>
        protected virtual float GetIndicatorStartX(Canvas c, float indicatorTotalWidth)
        {
            return (c.Width - indicatorTotalWidth) / 2f;
        }

        private void DrawInactiveIndicators(Canvas c, float indicatorStartX, float indicatorPosY, int itemCount, Paint paint, Color color)
        {
            paint.Color = color;

            // Each inactive bar starts at its slot x, is two offsets wide and one offset tall, and
            // has its top at indicatorPosY.
            for (var i = 0; i < itemCount; i++)
            {
                var start = GetXForPosition(indicatorStartX, i);
                var rect = new RectF(start,
                    indicatorPosY,
                    start + indicatorOffset * 2,
                    indicatorPosY + indicatorOffset);

                c.DrawRoundRect(rect, IndicatorBorderRadius, IndicatorBorderRadius, paint);
            }
        }

        private void DrawHighlights(Canvas c, float indicatorStartX, float indicatorPosY, int currentPosition, float progress, int itemCount, Paint paint, Color color)
        {
            paint.Color = color;

            // The highlight moves from the current slot toward the next by one slot step times
            // progress. With start 60, length 20 and padding 10 (offset 10), position 1 sits at
            // 100, and progress 0.5 moves it to 115. The bar runs from one offset before that
            // point to three offsets after, twice the inactive width.
            var selectedPosition = GetXForPosition(indicatorStartX, currentPosition) + (indicatorLength + paddingBetweenIndicatorItems) * progress;
            var selectedRect = new RectF(selectedPosition - indicatorOffset,
                indicatorPosY,
                selectedPosition + indicatorOffset * 3,
                indicatorPosY + indicatorOffset);

            c.DrawRoundRect(selectedRect, IndicatorBorderRadius, IndicatorBorderRadius, paint);
        }

        private float GetXForPosition(float indicatorStartX, int position)
        {
            // Each position adds one full length-plus-padding step, so with length 20 and padding
            // 10 the slots are 30 px apart, starting one offset from the row start.
            return indicatorStartX + this.indicatorOffset + this.paddingBetweenIndicatorItems * position + this.indicatorLength * position;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
            // Every item gets this bottom inset, which reserves the strip where OnDrawOver places
            // the indicators below the content.
            outRect.Bottom = spaceForIndicatorsHeight;
        }
    }
}
