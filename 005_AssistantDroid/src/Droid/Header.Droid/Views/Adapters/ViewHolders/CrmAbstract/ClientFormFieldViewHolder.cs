/*
 * A generic base for client-form field holders that shows or collapses a row according to the view
 * model's IsVisible flag. The type constraints tie each holder's view model to its field entity
 * type. CreateBindingSet binds the holder's own IsVisible property, and the setter then changes
 * the row's visibility, top padding and height before asking for a new layout pass. Hiding a row
 * therefore removes its space as well as its content.
 */
using System;
using Android.Runtime;
using Android.Views;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Assistant.Data.Entities.Crm.Abstract;
using Assistant.ViewModel.Crm.ClientForm.Abstract.Items;

namespace Assistant.Droid.ViewHolders.Crm.ClientForm.Abstract
{
    public abstract class ClientFormFieldViewHolder<TViewModel, TEntity> : BindableViewHolder<TViewModel>
        where TViewModel : BaseClientFormFieldItemViewModel<TEntity>
        where TEntity : BaseClientFormFieldEntity
    {
        /// <summary>
        /// Backing store only; the setter below carries the layout side effects.
        /// </summary>
        private bool _isVisible;
        protected ClientFormFieldViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        protected ClientFormFieldViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        /// <summary>
        /// Each set recomputes the layout. For true: Visible, top padding small_margin and
        /// wrap-content height. For false: Gone, zero top padding and zero height. Horizontal
        /// padding stays content_horizontal_inner_margin in both cases.
        /// </summary>
        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;

                // Dimensions are looked up through GetIntDimen on every set rather than being
                // cached.
                var marginTop = Resource.Dimension.small_margin.GetIntDimen();
                var horizontalMargins = Resource.Dimension.content_horizontal_inner_margin.GetIntDimen();
                if (_isVisible)
                {
                    ItemView.Visibility = ViewStates.Visible;
                    ItemView.SetPadding(horizontalMargins, marginTop, horizontalMargins, 0);
                    // This assumes ItemView already has LayoutParameters; if they are null, this
                    // line throws.
                    ItemView.LayoutParameters.Height = ViewGroup.LayoutParams.WrapContent;
                }
                else
                {
                    ItemView.Visibility = ViewStates.Gone;
                    ItemView.SetPadding(horizontalMargins, 0, horizontalMargins, 0);
                    ItemView.LayoutParameters.Height = 0;
                }
                // Changing a LayoutParams field does not trigger a relayout by itself, so without
                // this call the new height could stay unapplied.
                ItemView.RequestLayout();
            }
        }

        protected override void
            CreateBindingSet(
                MvxFluentBindingDescriptionSet<BindableViewHolder<TViewModel>, TViewModel> itemSet)
        {
            // The holder binds to itself, so each view-model IsVisible change goes through the
            // setter above.
            itemSet.Bind(this)
                .For(v => v.IsVisible)
                .To(vm => vm.IsVisible);
        }
    }
}
