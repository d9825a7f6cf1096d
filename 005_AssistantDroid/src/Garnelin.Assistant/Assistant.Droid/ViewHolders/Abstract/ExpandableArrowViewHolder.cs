/*
 * Expandable transport-document row with an arrow that shows the expanded state. Setting
 * IsExpanded passes the value to the base and turns the arrow 180 degrees around its centre over
 * 250 ms. An action image runs the view model's EditCommand and is visible only when editing is
 * allowed. Tapping the title toggles expansion through ToggleExpandedCommand.
 */
using System;
using System.Linq.Expressions;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Resource = Assistant.Droid.Resource;

namespace Assistant.Droid.ViewHolders.Abstract
{
    public abstract class ExpandableArrowViewHolder<T> : ExpandableViewHolderBase<T> where T : BaseTransportDocumentsExpandableItemViewModel
    {
        private const int AnimationDuration = 250;

        /// <summary>
        /// Holds the last target angle; InitView applies it so an arrow found after IsExpanded was
        /// set starts at that angle, and it is 0 otherwise.
        /// </summary>
        private float _endRotation;
        private ImageView _arrowImageView;
        private ImageView _actionImageView;

        public ExpandableArrowViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public ExpandableArrowViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        public override bool IsExpanded
        {
            get => base.IsExpanded;
            set
            {
                base.IsExpanded = value;
                // Expanding animates from 0 to 180 degrees and collapsing from 180 to 0; FillAfter
                // keeps the arrow at the end angle once the animation finishes.
                var startRotation = value ? 0f : 180f;
                _endRotation = value ? 180f : 0f;
                var rotateAnimation = new RotateAnimation(startRotation, _endRotation, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f)
                {
                    Duration = AnimationDuration,
                    FillAfter = true
                };
                // Posting defers the start to the view's message queue, and the null checks skip
                // the animation while InitView has not yet found the arrow.
                _arrowImageView?.Post(() => { _arrowImageView?.StartAnimation(rotateAnimation); });
            }
        }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);
            ExpandableContainer.IsExpandable = true;
            _arrowImageView = itemView.FindViewById<ImageView>(Resource.Id.arrowImageView);
            _arrowImageView.Rotation = _endRotation;
            _actionImageView = itemView.FindViewById<ImageView>(Resource.Id.actionImageView);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<T>, T> itemSet)
        {
            base.CreateBindingSet(itemSet);
            itemSet.Bind(_actionImageView).For(v => v.BindClick()).To(vm => vm.EditCommand);
            itemSet.Bind(_actionImageView).For(v => v.BindVisible()).To(vm => (object) vm.IsEditingAllowed);
            itemSet.Bind(TitleTextView).For(v => v.BindClick()).To(vm => vm.ToggleExpandedCommand);
        }
    }
}
