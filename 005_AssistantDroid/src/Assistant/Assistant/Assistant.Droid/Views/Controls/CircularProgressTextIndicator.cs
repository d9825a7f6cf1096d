/*
 * Circular progress ring with a text label in its centre, built by inflating a layout and keeping
 * the ring and the label as fields. Progress and ProgressText pass through to those children.
 * Duration derives StepSize as the share of MaxProgress per unit of duration. The Setup methods
 * restyle the ring and the text, leaving any argument at its default untouched. OnMeasure resizes
 * the ring to the measured width minus its start margin on both sides.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.ConstraintLayout.Widget;

using Google.Android.Material.ProgressIndicator;

namespace Assistant.Droid.Views.Controls
{
    [Register("CircularProgressTextIndicator")]
    public class CircularProgressTextIndicator : ConstraintLayout
    {
        /// <summary>
        /// Full scale that Duration divides to get StepSize.
        /// </summary>
        private const double MaxProgress = 100.0;

        private int _duration;
        private CircularProgressIndicator _progressIndicator;
        private TextView _progressTextView;
        /// <summary>
        /// Stays 1.0 until Duration is first set.
        /// </summary>
        private double _stepSize = 1.0;

        public CircularProgressTextIndicator(Context context) : base(context)
        {
            Init();
        }

        public CircularProgressTextIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public CircularProgressTextIndicator(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        public CircularProgressTextIndicator(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
        }

        protected CircularProgressTextIndicator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int Progress
        {
            get => _progressIndicator.Progress;
            // The write is posted to the ring's message queue but the read is immediate, so
            // reading right after a set can still return the old value.
            set => _progressIndicator.Post(() => _progressIndicator.Progress = value);
        }

        public string ProgressText
        {
            set => _progressTextView.Text = value;
            get => _progressTextView.Text;
        }

        public int Duration
        {
            set
            {
                _duration = value;
                // Example: Duration 20 gives 100.0 / 20 = 5.0 per step. Duration 0 gives positive
                // infinity, because the division is done in double.
                _stepSize = MaxProgress / _duration;
            }
            get => _duration;
        }

        public void SetupIndicator(Color? indicatorColor = null, int trackThickness = -1)
        {
            // Null and the default Color (all channels zero) both count as not given, so a colour
            // with every channel zero cannot be applied through this method.
            if (indicatorColor != null && indicatorColor != default(Color))
            {
                _progressIndicator.SetIndicatorColor(indicatorColor.Value);
            }
            // -1 is the marker for thickness not given, and the ring keeps its current thickness.
            if (trackThickness != -1)
            {
                _progressIndicator.TrackThickness = trackThickness;
            }
        }

        public void SetupTextStyle(Color? textColor = null, float textSizeInPx = -1.0f, Typeface typeface = null)
        {
            if (textColor != null && textColor != default(Color))
            {
                _progressTextView.SetTextColor(textColor.Value);
            }
            // The size is applied in raw pixels, not scaled units, and -1 leaves the current size.
            if (textSizeInPx != -1.0)
            {
                _progressTextView.SetTextSize(ComplexUnitType.Px, textSizeInPx);
            }
            if (typeface != null)
            {
                _progressTextView.Typeface = typeface;
            }
        }

        public double StepSize { get => _stepSize; }

        private void Init()
        {
            Inflate(Context, Resource.Layout.circular_progress_indicator, this);

            _progressIndicator = FindViewById<CircularProgressIndicator>(Resource.Id.progress_indicator);
            _progressTextView = FindViewById<TextView>(Resource.Id.progress_text_view);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            var layoutParams = (LayoutParams)_progressIndicator.LayoutParameters;
            // The size is recalculated only when the start margin is positive, and that margin is
            // counted for both sides. Example: a width of 200 px with a 10 px start margin gives
            // an indicator size of 180.
            if (layoutParams.MarginStart > 0.0)
            {
                _progressIndicator.IndicatorSize = MeasuredWidth - layoutParams.MarginStart * 2;
            }
        }
    }
}
