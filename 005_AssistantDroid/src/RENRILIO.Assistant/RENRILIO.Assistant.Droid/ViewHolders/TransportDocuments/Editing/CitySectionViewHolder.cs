/*
 * Shows one city property row in the transport document editor: a title plus a text field that
 * shows the chosen city. Tapping the field runs a selection command rather than relying on typing
 * alone. The field's background reflects whether a required value is still empty. InitView must
 * run before CreateBindingSet, which binds the fields it finds.
 */
using System;
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.TransportDocuments.Editing.Items;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;
using Object = Java.Lang.Object;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Editing;

public class CitySectionViewHolder : BindableViewHolder<CitySectionPropertyItemViewModel>
{
	private TextView _titleTextView;
	private EditText _valueEditText;

	public CitySectionViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
	{
	}

	public CitySectionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
	{
	}

	protected override void InitView(View itemView)
	{
		_titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
		_valueEditText = itemView.FindViewById<EditText>(Resource.Id.valueEditText);
	}

	protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<CitySectionPropertyItemViewModel>, CitySectionPropertyItemViewModel> itemSet)
	{
		itemSet.Bind(_titleTextView)
               .To(vm => vm.Title);
		
		// The field's default binding property shows SelectedCityName.
		itemSet.Bind(_valueEditText)
               .To(vm => vm.SelectedCityName);
		
		// Clicking the field runs SelectCityCommand, so the city is picked through the view model.
		itemSet.Bind(_valueEditText)
               .For(v => v.BindClick())
               .To(vm => vm.SelectCityCommand);
		
		// The converter gets the blue and red drawable ids as one tuple parameter and picks one of
		// them from IsEmptyWhileRequired. The chosen id is then applied as the field's background
		// resource.
		itemSet.Bind(_valueEditText)
               .For(v => v.BindBackgroundResource())
               .To(vm => vm.IsEmptyWhileRequired)
               .WithConversion<Converters.BoolToDrawableIdConverter>((Resource.Drawable.renrilio_rounded_edittext_blue, 
                                                                      Resource.Drawable.renrilio_rounded_edittext_red));
	}
}
