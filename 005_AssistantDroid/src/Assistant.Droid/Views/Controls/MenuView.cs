/*
 * Vertical, padded popup list with a rounded background, built from context-action view models.
 * Assigning MenuItems rebuilds one TextView per item, and each view is tagged with its index. A
 * click reads that index back, raises MenuItemSelected with the item's entity and action type, and
 * then empties the menu. Because the tags point into the list, MenuItems must be reassigned rather
 * than edited in place.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content.Resources;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.ViewModel.Abstract.ContextActions.Items;
using RENRILIO.UI.Platforms.Droid.Extensions;
using System;
using System.Collections.Generic;

namespace Assistant.Droid.Views.Controls
{
    public class MenuView<TEntity, TContextItemViewModel, TActionType> : LinearLayout
        where TEntity : class
        where TContextItemViewModel : GenericContextActionItemViewModel<TEntity, TActionType>
        where TActionType : struct
    {
        /// <summary>
        /// Backing list whose order gives each row its tag.
        /// </summary>
        private List<TContextItemViewModel> _menuItems;

        public MenuView(nint javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Init();
        }

        public MenuView(Context context)
            : base(context)
        {
            Init();
        }

        public MenuView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init(attrs);
        }

        public MenuView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Init(attrs);
        }

        public MenuView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(attrs);
        }


        public event EventHandler<ContextMenuItemSelectedArgs<TEntity, TActionType>> MenuItemSelected;


        /// <summary>
        /// Setting this rebuilds all rows at once. A null value throws, because InitMenu reads
        /// Count.
        /// </summary>
        public List<TContextItemViewModel> MenuItems
        {
            get => _menuItems;
            set
            {
                _menuItems = value;
                InitMenu(_menuItems);
            }
        }


        /// <summary>
        /// The tag is the item's position in MenuItems; for example, the third row carries tag 2.
        /// Handlers run before the rows are removed, so the menu empties after every selection.
        /// </summary>
        public void OnMenuItemSelected(int tag)
        {
            TContextItemViewModel menuItem = MenuItems[tag];
            ContextMenuItemSelectedArgs<TEntity, TActionType> eventArgs = new(menuItem.Entity, menuItem.Type);

            MenuItemSelected?.Invoke(this, eventArgs);
            ClearMenu();
        }


        private void Init(IAttributeSet? set = null)
        {
            int padding = Resource.Dimension.visible_size_4.GetIntDimen();
            SetPadding(padding, padding, padding, padding);

            Orientation = Android.Widget.Orientation.Vertical;
            Elevation = Resource.Dimension.elevation_2.GetIntDimen();

            Background = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.background_rounded_white, null);
        }


        /// <summary>
        /// Old rows are cleared first, so reassigning replaces them instead of appending. Every row
        /// except the first gets a top margin; for example, three items give two gaps.
        /// </summary>
        private void InitMenu(IReadOnlyList<GenericContextActionItemViewModel<TEntity, TActionType>> contextActions)
        {
            int elementsCount = contextActions.Count;

            ClearMenu();

            for (int i = 0; i < elementsCount; i++)
            {
                TextView itemView = CreateMenuItem(i, contextActions[i]);
                LayoutParams layoutParams = new(LayoutParams.MatchParent, LayoutParams.WrapContent);

                if (i > 0)
                {
                    layoutParams.TopMargin = Resource.Dimension.visible_size_8.GetIntDimen();
                }

                AddView(itemView, layoutParams);
            }
        }


        /// <summary>
        /// Always removes index 0 until no children remain. Each row's click listener is detached
        /// first, which drops the listener's reference back to this menu.
        /// </summary>
        private void ClearMenu()
        {
            while (ChildCount > 0)
            {
                GetChildAt(0)?.SetOnClickListener(null);
                RemoveViewAt(0);
            }
        }


        /// <summary>
        /// If GetColor yields a colour for the action type, it is converted to an Android colour;
        /// otherwise the application colour resource is used. Disabled items stay in the list and
        /// keep their tag.
        /// </summary>
        private TextView CreateMenuItem(int index, GenericContextActionItemViewModel<TEntity, TActionType> contextAction)
        {
            System.Drawing.Color? definedColor = (contextAction.Type as Enum)?.GetColor(false, false, true);

            Android.Graphics.Color fontColor = definedColor is { } color
                ? Android.Graphics.Color.Argb(color.A, color.R, color.G, color.B)
                : Resource.Color.color_application.GetColor();

            TextView itemView = new(Context)
            {
                Tag = index,
                Enabled = contextAction.IsEnabled,
                Text = contextAction.Title
            };
            itemView.SetTextColor(ColorStateList.ValueOf(fontColor));
            itemView.SetOnClickListener(new MenuClickListener(this));

            return itemView;
        }


        /// <summary>
        /// One instance is created per row, and each holds the menu. The clicked view's Tag selects
        /// the item.
        /// </summary>
        private class MenuClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private MenuView<TEntity, TContextItemViewModel, TActionType> _menuView;

            public MenuClickListener(MenuView<TEntity, TContextItemViewModel, TActionType> menuView)
            {
                _menuView = menuView;
            }

            public void OnClick(View? v)
            {
                int tag = (int)v.Tag;
                _menuView.OnMenuItemSelected(tag);
            }
        }
    }
}
