// Stand-in for MvvmCross's Android platform (MvvmCross.Platforms.Android.Presenters.Attributes): the presentation
// attributes Android views carry - activity, fragment (in an activity's or a host fragment's container), dialog fragment,
// view pager page and tab layout page.
using MvvmCross.Presenters.Attributes;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    public class MvxActivityPresentationAttribute : MvxBasePresentationAttribute
    {
    }

    /// <summary>
    /// Unlike MvvmCross's attribute, this stub has no constructor with arguments and no animation
    /// or shared element properties.
    /// </summary>
    public class MvxFragmentPresentationAttribute : MvxBasePresentationAttribute
    {
        /// <summary>The Android content view id (android.R.id.content).</summary>
        public const int DefaultFragmentContentId = global::Android.Resource.Id.Content;

        /// <summary>The view model of the activity that hosts the fragment; another activity is shown first.</summary>
        public Type? ActivityHostViewModelType { get; set; }

        /// <summary>The fragment that hosts this one in its child fragment manager.</summary>
        public Type? FragmentHostViewType { get; set; }

        /// <summary>The container view the fragment goes into.</summary>
        public int FragmentContentId { get; set; } = DefaultFragmentContentId;

        public bool AddToBackStack { get; set; }

        /// <summary>Add over the current fragment instead of replacing it.</summary>
        public bool AddFragment { get; set; }

        public string? Tag { get; set; }

        public bool IsCacheableFragment { get; set; }
    }

    public class MvxDialogFragmentPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public bool Cancelable { get; set; } = true;
    }

    public class MvxViewPagerFragmentPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public string? Title { get; set; }

        public int ViewPagerResourceId { get; set; }
    }

    public class MvxTabLayoutPresentationAttribute : MvxViewPagerFragmentPresentationAttribute
    {
        public int TabLayoutResourceId { get; set; }
    }
}
