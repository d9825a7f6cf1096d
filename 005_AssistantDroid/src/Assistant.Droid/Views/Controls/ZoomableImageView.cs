/*
 * Cached image view made pinch-zoomable by a PhotoViewAttacher, which owns the image matrix and
 * scale type while the view itself stays pinned to ScaleType.Matrix. Image changes and frame size
 * changes tell the attacher to update. A scale type set before the attacher exists is stored and
 * applied once Init creates it.
 */
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using FFImageLoading.Cross;
using ImageViews.Photo;
using Android.Graphics.Drawables;
using Android.Views;

namespace Assistant.Droid.Views.Controls
{
    [Register("Assistant.ZoomableImageView")]
    public class ZoomableImageView : MvxCachedImageView
    {
        private PhotoViewAttacher _attacher;
        private ImageView.ScaleType? _pendingScaleType;


        public ZoomableImageView(Context context)
            : base(context)
        {
            Init();
        }

        public ZoomableImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init();
        }

        public ZoomableImageView(nint javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Init();
        }


        /// <summary>
        /// Reads return the attacher's matrix, so callers see the zoomed transform.
        /// </summary>
        public override Matrix ImageMatrix
        {
            get => _attacher.ImageMatrix;

            set => base.ImageMatrix = value;
        }


        public override void SetImageDrawable(Drawable? drawable)
        {
            base.SetImageDrawable(drawable);
            // Null-conditional because this can run before Init assigns the attacher.
            _attacher?.Update();
        }

        public override void SetImageResource(int resId)
        {
            base.SetImageResource(resId);
            _attacher?.Update();
        }

        public override void SetImageURI(Android.Net.Uri? uri)
        {
            base.SetImageURI(uri);
            _attacher?.Update();
        }


        public override ScaleType GetScaleType()
        {
            return _attacher.ScaleType;
        }

        /// <summary>
        /// The view itself always stays in Matrix mode. The requested type goes to the attacher, or
        /// is held until Init.
        /// </summary>
        public override void SetScaleType(ScaleType scaleType)
        {
            base.SetScaleType(ScaleType.Matrix);

            if (_attacher == null)
            {
                _pendingScaleType = scaleType;
            }
            else
            {
                _attacher.ScaleType = scaleType;
            }
        }


        protected override bool SetFrame(int left, int top, int right, int bottom)
        {
            bool changed = base.SetFrame(left, top, right, bottom);
            if (changed)
            {
                // Runs only on a real bounds change, so the attacher refits the image to the new
                // size.
                _attacher.Update();
            }

            return changed;
        }


        private void Init()
        {
            SetLayerType(LayerType.Software, null);

            _attacher = new PhotoViewAttacher(this);
            base.SetScaleType(ScaleType.Matrix);

            if (_pendingScaleType is { } scaleType)
            {
                SetScaleType(scaleType);
                _pendingScaleType = null;
            }
        }
    }
}
