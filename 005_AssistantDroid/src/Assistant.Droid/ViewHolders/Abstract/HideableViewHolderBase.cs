/*
 * Lets a bound list row collapse out of the layout: setting IsHidden switches the row's visibility
 * and height together and then asks for a new layout pass.
 */
using AndroidX.RecyclerView.Widget;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;
using System;
using RENRILIO.ViewModel;

namespace Assistant.Droid.ViewHolders.Abstract
{
    public abstract class HideableViewHolderBase<T> : BindableViewHolder<T> where T : MvxItemViewModel
    {
        private bool _isHidden;

        public HideableViewHolderBase(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public HideableViewHolderBase(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        public bool IsHidden
        {
            get => _isHidden;
            set
            {
                _isHidden = value;
                if(_isHidden)
                {
                    ItemView.Visibility = ViewStates.Gone;
                    // A height of zero together with Gone keeps the collapsed row from reserving
                    // space. ItemView.LayoutParameters must already be set, or this line throws a
                    // NullReferenceException.
                    ItemView.LayoutParameters.Height = 0;
                }
                else
                {
                    ItemView.Visibility = ViewStates.Visible;
                    // Unhiding always restores wrap_content, so a row whose layout gave it a fixed
                    // height comes back sized to its content instead.
                    ItemView.LayoutParameters.Height = RecyclerView.LayoutParams.WrapContent;
                }
                ItemView.RequestLayout();
            }
        }
    }
}
