/*
 * ScrollView that keeps focus searches and focus requests from reaching its content. As a result,
 * focusable children are not picked by directional navigation through it, and they are not given
 * focus when the scroll view itself is asked for focus.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace RENRILIO.UI.Platforms.Droid.Views.Controls
{
    [Register("renrilio.NonFocusingScrollView")]
    public class NonFocusingScrollView : ScrollView
    {
        public NonFocusingScrollView(Context? context) : base(context)
        {
        }

        public NonFocusingScrollView(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public NonFocusingScrollView(Context? context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public NonFocusingScrollView(Context? context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected NonFocusingScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// A fresh empty list is returned on each call, so a focus search finds no target inside
        /// this view.
        /// </summary>
        public override IList<View>? GetFocusables([GeneratedEnum] FocusSearchDirection direction) => new List<View>();

        /// <summary>
        /// Returning true reports focus as taken while giving it to no child.
        /// </summary>
        protected override bool OnRequestFocusInDescendants(int direction, Rect? previouslyFocusedRect) => true;
    }
}
