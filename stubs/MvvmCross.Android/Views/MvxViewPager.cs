// Stand-in for MvvmCross's Android platform (MvvmCross.Platforms.Android.Views.ViewPager): the pages of a view pager
// (title, tag, fragment type, the request of the page's view model) and the pager adapter that creates each page's
// fragment once (with its request), adds it to the pager and keeps it.
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.ViewPager
{
    public class MvxViewPagerFragmentInfo
    {
        public MvxViewPagerFragmentInfo(string title, string tag, Type fragmentType, MvxViewModelRequest request)
        {
            Title = title;
            Tag = tag;
            FragmentType = fragmentType;
            Request = request;
        }

        public string Title { get; set; }

        public string Tag { get; }

        public Type FragmentType { get; }

        public MvxViewModelRequest Request { get; }

        /// <summary>The page's fragment once created.</summary>
        public Fragment? CachedFragment { get; set; }
    }

    public class MvxCachingFragmentStatePagerAdapter : PagerAdapter
    {
        private readonly FragmentManager fragmentManager;
        private FragmentTransaction? currentTransaction;

        public MvxCachingFragmentStatePagerAdapter(Context? context, FragmentManager fragmentManager, List<MvxViewPagerFragmentInfo> fragmentsInfo)
        {
            Context = context;
            this.fragmentManager = fragmentManager;
            FragmentsInfo = fragmentsInfo;
        }

        protected MvxCachingFragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            fragmentManager = null!;
            FragmentsInfo = new List<MvxViewPagerFragmentInfo>();
        }

        public Context? Context { get; }

        public List<MvxViewPagerFragmentInfo> FragmentsInfo { get; }

        public override int Count => FragmentsInfo.Count;

        /// <summary>The page's fragment: the one already made for it, else a new one with the page's request.</summary>
        public virtual Fragment GetItem(int position)
        {
            var info = FragmentsInfo[position];
            if (info.CachedFragment != null)
                return info.CachedFragment;
            var fragment = fragmentManager.FindFragmentByTag(info.Tag);
            if (fragment == null)
            {
                fragment = (Fragment)Activator.CreateInstance(info.FragmentType, true)!;
                fragment.SetViewModelRequest(info.Request);
            }
            info.CachedFragment = fragment;
            return fragment;
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            if (!fragment.IsAdded && fragmentManager.FindFragmentByTag(FragmentsInfo[position].Tag) == null)
            {
                currentTransaction ??= fragmentManager.BeginTransaction();
                currentTransaction.Add(container.Id, fragment, FragmentsInfo[position].Tag);
            }
            return fragment;
        }

        /// <summary>Pages are cached: a fragment is removed only once its page is gone from <see cref="FragmentsInfo"/>.</summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            if (@object is not Fragment fragment || FragmentsInfo.Any(info => ReferenceEquals(info.CachedFragment, fragment)))
                return;
            currentTransaction ??= fragmentManager.BeginTransaction();
            currentTransaction.Remove(fragment);
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => @object is Fragment fragment && ReferenceEquals(fragment.View, view);

        public override int GetItemPosition(Java.Lang.Object @object)
        {
            var index = FragmentsInfo.FindIndex(info => ReferenceEquals(info.CachedFragment, @object));
            return index < 0 ? PositionNone : index;
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position) => new Java.Lang.String(FragmentsInfo[position].Title ?? string.Empty);

        /// <summary>
        /// The empty body skips the check MvvmCross's adapter makes here, so a pager container with
        /// no view id is not rejected at this point.
        /// </summary>
        public override void StartUpdate(ViewGroup container)
        {
        }

        public override void FinishUpdate(ViewGroup container)
        {
            if (currentTransaction == null)
                return;
            currentTransaction.CommitAllowingStateLoss();
            currentTransaction = null;
            fragmentManager.ExecutePendingTransactions();
        }
    }
}
