/*
 * Binding that rebuilds a MaterialButtonToggleGroup's buttons from a dictionary that maps ids to
 * titles. Each set removes all existing children and then adds one styled MaterialButton per
 * entry. Layout weights give every button an equal share of the group's width.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.View;
using RENRILIO.Extensions;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;

namespace Assistant.Droid.Bindings
{
    public class MaterialButtonToggleGroupItemsBinding : MvxConvertingTargetBinding<MaterialButtonToggleGroup, Dictionary<int, string>>
    {
        public MaterialButtonToggleGroupItemsBinding(MaterialButtonToggleGroup target)
            : base(target)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            IMvxTargetBinding CreateBinding(MaterialButtonToggleGroup materialButtonToggleGroup) => new MaterialButtonToggleGroupItemsBinding(materialButtonToggleGroup);
            var factory = new MvxCustomBindingFactory<MaterialButtonToggleGroup>("MaterialButtonToggleGroupItems", CreateBinding);
            registry.RegisterFactory(factory);
        }

        protected override void SetValueImpl(MaterialButtonToggleGroup target, Dictionary<int, string> value)
        {
            // Children are removed before the value is checked, so a value the check below rejects
            // leaves the group with no buttons.
            target?.RemoveAllViews();
            if (target == null || !value.IsNotEmpty())
            {
                return;
            }
            // Example: three entries give each button a weight of 1/3 (about 0.333) with zero base
            // width, so the buttons split the row evenly.
            var layoutWeight = 1f / value.Count;
            // Buttons appear in the order the dictionary enumerates its entries.
            foreach (var pair in value)
            {
                var button = CreateButton(pair.Key, pair.Value, layoutWeight);
                target.AddView(button);
            }
        }

        private MaterialButton CreateButton(int tag, string title, float layoutWeight)
        {
            // The dictionary key becomes both the view Id and the Tag, and the Id is the value the
            // checked-button binding reports. The themed context wrapper applies the dialog button
            // style when the button is constructed.
            var button = new MaterialButton(new ContextThemeWrapper(Target.Context, Resource.Style.AppTheme_DialogButtons))
            {
                Id = tag,
                Tag = tag,
                Text = title,
                CornerRadius = Resource.Dimension.toggle_button_corner_radius.GetIntDimen(),
                StrokeWidth = 2,
                LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent)
                {
                    Weight = layoutWeight,
                },
            };
            // Horizontal padding is set to zero, and the top padding is set to match the bottom
            // padding, so vertical padding is symmetric.
            button.SetPadding(0, button.PaddingBottom, 0, button.PaddingBottom);
            button.SetTextColor(Resource.Color.PrimaryText.GetColor());
            // With the Px unit, the dimension value is used as raw pixels with no further scaling.
            button.SetTextSize(Android.Util.ComplexUnitType.Px, Resource.Dimension.SecondaryText.GetFloatDimen());
            button.SetStrokeColorResource(Resource.Color.SecondaryViewBorder);
            return button;
        }
    }
}
