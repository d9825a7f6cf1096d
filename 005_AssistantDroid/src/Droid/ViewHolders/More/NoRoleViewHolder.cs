/*
 * Shows a single message row: the title text view mirrors the item's Message. InitView looks up
 * the text view by id once per holder, and CreateBindingSet then binds its Text, so the lookup
 * must come before the binding.
 */
using System;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;

using RENRILIO.UI.Platforms.Droid.ViewHolders;


using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using Assistant.Extensions;
using Assistant.ViewModel.More;
using Assistant.Services;


using FFImageLoading;
using FFImageLoading.Platforms;
using FFImageLoading.Widget;

using OtpNet;
using Acr.UserDialogs;

namespace Assistant.Droid.ViewHolders.More
{
    public class NoRoleViewHolder : BindableViewHolder<NoRoleItemViewModel>
    {
        private TextView _titleTextView;

        /// <summary>
        /// The runtime uses this constructor when it re-wraps a Java peer; it does no setup of its
        /// own.
        /// </summary>
        public NoRoleViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {

        }

        public NoRoleViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {

        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
        }

        protected override void CreateBindingSet(
        MvxFluentBindingDescriptionSet<BindableViewHolder<NoRoleItemViewModel>, NoRoleItemViewModel>
            itemSet)
        {
            // Names Text as the target explicitly, where the other holders in this folder rely on
            // a TextView's default target.
            itemSet.Bind(_titleTextView).For(v => v.Text).To(vm => vm.Message);

        }
    }
}
