// Stand-ins for small Android libraries: FFImageLoading (+ FFImageLoading.Cross MvxCachedImageView), PhotoView
// (ImageViews.Photo), Xamarin.Android.Net (AndroidMessageHandler / AndroidClientHandler) and Xamarin.Essentials
// (Color.ToPlatformColor).
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace FFImageLoading.Config
{
    public class Configuration
    {
        public int HttpReadTimeout { get; set; } = 30;
        public int HttpHeadersTimeout { get; set; } = 15;
        public bool FadeAnimationEnabled { get; set; } = true;
        public HttpClient HttpClient { get; set; }
    }
}

namespace FFImageLoading
{
    /// <summary>The image loader: keeps its configuration; images load into the views that ask for them.</summary>
    public class ImageService
    {
        static readonly ImageService Inst = new();
        public static ImageService Instance => Inst;
        public Config.Configuration Config { get; private set; } = new();
        public bool IsInitialized { get; private set; }
        public void Initialize(Config.Configuration configuration) { Config = configuration ?? new Config.Configuration(); IsInitialized = true; }
    }
}

// Namespaces the app's files import without using a type of them (an empty namespace would not exist for the compiler).
namespace FFImageLoading.Platforms { internal static class NamespaceMarker { } }
namespace FFImageLoading.Widget { internal static class NamespaceMarker { } }
namespace FFImageLoading.Views { internal static class NamespaceMarker { } }
namespace FFImageLoading.Drawables { internal static class NamespaceMarker { } }

namespace FFImageLoading.Cross
{
    /// <summary>An image view that loads its image from ImagePath (a URL, a file, or "res:name").</summary>
    [Register("ffimageloading/cross/MvxCachedImageView")]
    public class MvxCachedImageView : ImageView
    {
        string _imagePath;

        public MvxCachedImageView(Context context) : base(context) { }
        public MvxCachedImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public MvxCachedImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public MvxCachedImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string ImagePath
        {
            get => _imagePath;
            set
            {
                if (_imagePath == value && (string.IsNullOrEmpty(value) || (Drawable as LoadedImage)?.Path == value)) return;
                _imagePath = value;
                if (string.IsNullOrEmpty(value))
                {
                    if (ErrorPlaceholderImagePath != null) SetImageDrawable(new LoadedImage(ErrorPlaceholderImagePath));
                    else SetImageDrawable(null);
                    OnError?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    // Any non-empty path counts as loaded at once in this stub: it keeps the path
                    // in a drawable and raises OnSuccess without reading or checking anything.
                    // FFImageLoading loads the image asynchronously and can fail.
                    SetImageDrawable(new LoadedImage(value));
                    OnSuccess?.Invoke(this, EventArgs.Empty);
                }
                OnFinish?.Invoke(this, EventArgs.Empty);
            }
        }

        public string ErrorPlaceholderImagePath { get; set; }
        public bool FadeAnimationEnabled { get; set; }
        public event EventHandler OnSuccess;
        public event EventHandler OnError;
        public event EventHandler OnFinish;

        /// <summary>The image from a path (what the screen shows for it).</summary>
        public sealed class LoadedImage : Drawable
        {
            public LoadedImage(string path) { Path = path; }
            public string Path { get; }
            public override string ToString() => Path;
        }
    }
}

namespace ImageViews.Photo
{
    /// <summary>Zoom and pan for an image view: keeps the scale type and the display matrix.</summary>
    public class PhotoViewAttacher : Java.Lang.Object
    {
        readonly ImageView _view;
        ImageView.ScaleType _scaleType = ImageView.ScaleType.FitCenter;
        readonly Matrix _matrix = new();

        public PhotoViewAttacher(ImageView imageView) { _view = imageView; }

        public ImageView.ScaleType ScaleType
        {
            get => _scaleType;
            set { if (value != null && value != ImageView.ScaleType.Matrix) { _scaleType = value; Update(); } }
        }

        public Matrix ImageMatrix => new(_matrix);
        public float Scale { get; private set; } = 1f;
        public float MinimumScale { get; set; } = 1f;
        public float MaximumScale { get; set; } = 3f;
        public void SetScale(float scale) { Scale = Math.Clamp(scale, MinimumScale, MaximumScale); Update(); }

        /// <summary>
        /// The display matrix in this stub holds only the scale. PhotoView also fits the drawable
        /// into the view by the scale type and keeps the pan translation in its matrix.
        /// </summary>
        public void Update()
        {
            _matrix.Reset();
            if (Scale != 1f) _matrix.PostScale(Scale, Scale);
        }
    }
}

namespace Xamarin.Android.Net
{
    /// <summary>The Android HTTP stack: a plain HttpClientHandler here.</summary>
    public class AndroidMessageHandler : HttpClientHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            global::Android.Device.Phone.HttpStarted();
            try { return await base.SendAsync(request, cancellationToken).ConfigureAwait(false); }
            finally { global::Android.Device.Phone.HttpFinished(); }
        }
    }

    public class AndroidClientHandler : AndroidMessageHandler
    {
    }
}

namespace Xamarin.Essentials
{
    public static class ColorConverterExtensions
    {
        public static Color ToPlatformColor(this System.Drawing.Color color) => new(color.R, color.G, color.B, color.A);
    }
}
