/*
 * Shows one collapsible category of transport document properties, with a nested list holding one
 * row per property. InitView builds on the expandable base: it inflates the category layout, finds
 * the switch and the nested list, and adds spacing to the list. CreateBindingSet then ties
 * visibility, expansion and the nested items to the category view model. The nested list picks a
 * different holder and layout for each property view model type, which is how the bool, city and
 * date rows of this editor get used. The base binding set is applied after the bindings declared
 * here.
 */
using System;
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Adapters;
using Assistant.Droid.Decorators;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.TransportDocuments.Editing.Items;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding;
using MvvmCross.Binding.Combiners;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;
using RENRILIO.UI.Platforms.Droid.Adapters;
using Assistant.Droid.Views.Controls;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using Object = Java.Lang.Object;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Editing;

public class CategorySectionViewHolder : ExpandableViewHolderBase<CategorySectionItemViewModel>
{
	private SwitchCompat _expandSwitch;
	
	private MvxRecyclerView _recyclerView;

	public CategorySectionViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
	{
	}

	public CategorySectionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
	{
	}

	protected override void InitView(View itemView)
	{
		// The base setup runs first, and the lookups below run after the layout is inflated, so
		// they can find views from the category layout inside itemView.
		base.InitView(itemView);
		
		InflateExpandableView(Resource.Layout.transport_doc_property_category_edit_item);
		
		_expandSwitch = itemView.FindViewById<SwitchCompat>(Resource.Id.expandSwitch);
		
		_recyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
		
		SetupRecyclerView();
	}

	protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<CategorySectionItemViewModel>, CategorySectionItemViewModel> itemSet)
	{
		// The combiner inverts IsVisible, so IsVisible true gives IsHidden false and IsVisible
		// false hides the holder.
		itemSet.Bind(this)
               .For(v => v.IsHidden)
               .ByCombining(new MvxInvertedValueCombiner(), vm => vm.IsVisible);

		// Both animation and expandability come from the same IsExpandable flag, so a
		// non-expandable category neither expands nor animates.
		itemSet.Bind(ExpandableContainer)
               .For(v => v.ShouldAnimate)
               .To(vm => vm.IsExpandable);

		itemSet.Bind(ExpandableContainer)
               .For(v => v.IsExpandable)
               .To(vm => vm.IsExpandable);
		
		// The title shows or hides according to PropertyName after it passes through
		// StringToBoolConverter; the title text itself is not bound here.
		itemSet.Bind(TitleTextView)
               .For(v => v.BindVisible())
               .To(vm => vm.PropertyName)
               .WithConversion<Assistant.Converters.StringToBoolConverter>();
		
		// A tap on the switch runs ToggleExpandedCommand, and the nested list's visibility follows
		// IsExpanded.
		itemSet.Bind(_expandSwitch)
               .For(v => v.BindClick())
               .To(vm => vm.ToggleExpandedCommand);
       
		itemSet.Bind(_expandSwitch)
			   .For(v => v.BindVisible())
			   .To(vm => vm.IsExpandable);

		// Checked is taken from IsExpanded only once, at binding time. Later changes to IsExpanded
		// do not move the switch; a tap flips the switch on its own while the command updates the
		// view model.
		itemSet.Bind(_expandSwitch)
               .For(v => v.Checked)
               .To(vm => vm.IsExpanded)
               .OneTime();
		
		// Each entry maps a property view model type to its holder and layout, and the adapter
		// picks by the runtime type of each item in Properties. A new property type needs its own
		// BindItem entry here.
		itemSet.Bind(_recyclerView
			         .BindMultiItems<RecyclerViewBindableAdapter, BoolSectionPropertyItemViewModel, BoolSectionViewHolder>(BindingContext, Resource.Layout.transport_doc_property_bool_edit_item)
			         .BindItem<CitySectionPropertyItemViewModel, CitySectionViewHolder>(Resource.Layout.transport_doc_property_city_edit_item)
			         .BindItem<DateSectionPropertyItemViewModel, DateSectionViewHolder>(Resource.Layout.transport_doc_property_date_edit_item)
			         .BindItem<LongTextSectionPropertyItemViewModel, LongTextSectionViewHolder>(Resource.Layout.transport_doc_property_long_text_edit_item)
			         .BindItem<MultipleSectionPropertyItemViewModel, MultipleSectionViewHolder>(Resource.Layout.transport_doc_property_multiply_edit_item)
			         .BindItem<PhoneNumberSectionPropertyItemViewModel, PhoneNumberSectionViewHolder>(Resource.Layout.transport_doc_property_phone_number_edit_item)
			         .BindItem<SelectSectionPropertyItemViewModel, SelectSectionViewHolder>(Resource.Layout.transport_doc_property_select_edit_item)
			         .BindItem<TimeSectionPropertyItemViewModel, TimeSectionViewHolder>(Resource.Layout.transport_doc_property_time_edit_item)
			         .BindItem<StreetSectionPropertyItemViewModel, StreetSectionViewHolder>(Resource.Layout.transport_doc_property_street_edit_item)
			         .BindItem<StringSectionPropertyItemViewModel, StringSectionViewHolder>(Resource.Layout.transport_doc_property_edit_item))
               .For(v => v.ItemsSource)
               .To(vm => vm.Properties);
		
		// The nested list is shown only while IsExpanded is true, which collapses the category
		// without clearing its items.
		itemSet.Bind(_recyclerView)
               .For(v => v.BindVisible())
               .To(vm => vm.IsExpanded);
		
		base.CreateBindingSet(itemSet);
	}
	
	private void SetupRecyclerView()
	{
		// Only the last offset is nonzero. It is read from a dimension resource through
		// GetIntDimen, giving spacing on one side of each nested row.
		var bottomDecoration = new RecyclerItemDecoration(0, 0, 0, Resource.Dimension.transport_doc_property_category_edit_item_bottom_offset.GetIntDimen());
		_recyclerView.AddItemDecoration(bottomDecoration);
	}
} 
