/*
 * Frame layout that sizes itself to the full natural height of its first child plus vertical
 * padding. OnMeasure measures that child at this view's width with no height limit and stores the
 * result. While IsExpandable is false, it also applies that result as this view's layout height.
 * OnAnimationUpdate applies each animated integer value the same way. Both routes go through
 * SetHeight, which posts the change to run after the current pass.
 */
using System;

using Android.Animation;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Assistant.Droid.Views.Controls
{
    [Android.Runtime.Register("assistant.ExpandableContainer")]
    public class ExpandableContainer : FrameLayout, ValueAnimator.IAnimatorUpdateListener
    {
        private const int AnimationDuration = 250;

        public ExpandableContainer(Context context) : base(context) { }
        public ExpandableContainer(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ExpandableContainer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public ExpandableContainer(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ExpandableContainer(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool ShouldAnimate { get; set; } = true;

        private bool _isExpanded;
        private bool _isExpandable;
        private int _measuredHeight;
        private ValueAnimator _heightAnimator;

        public bool IsExpandable
        {
            get => _isExpandable;
            set
            {
                if (_isExpandable != value)
                {
                    _isExpandable = value;
                }
            }
        }

        public bool IsExpanded { get => _isExpanded; set => _isExpanded = value; }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            // An unspecified height lets the child report its full content height, and a child
            // must exist at index 0. Example: a 300 px child with 8 px top and 8 px bottom padding
            // gives 316.
            GetChildAt(0).Measure(MeasureSpec.MakeMeasureSpec(MeasuredWidth, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            _measuredHeight = GetChildAt(0).MeasuredHeight + PaddingTop + PaddingBottom;

            if (!_isExpandable)
            {
                // When expandable, the height is not set here and is left to OnAnimationUpdate.
                SetHeight(_measuredHeight);
            }
        }

        public void OnAnimationUpdate(ValueAnimator animation)
        {
            // AnimatedValue must be a boxed int, as produced by ValueAnimator.OfInt, because any
            // other boxed type fails this cast.
            SetHeight((int)animation.AnimatedValue);
        }

        private void SetHeight(int height)
        {
            // The change is posted rather than applied inline, so a layout-params change made from
            // OnMeasure does not request a new layout during the pass that is still running.
            Post(() =>
            {
                var layoutParams = LayoutParameters;
                layoutParams.Height = height;
                LayoutParameters = layoutParams;
                RequestLayout();
            });
        }
    }
}
