/*
 * Binds one row of the price tag format list, made of a name label and a quantity editor whose
 * text field and increase and decrease buttons are tied to the row's view model. InitView looks up
 * the child views and sets up the editor. CreateBindingSet then binds them to Name, Quantity,
 * IncreaseCountCommand and DecreaseCountCommand. It reads members of _editQuantityView, so the
 * lookups must happen first or it would dereference a null view.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Droid.Views.Controls;
using Assistant.ViewModel.PriceTags;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Assistant.Droid.ViewHolders.PriceTags
{
  public class PriceTagFormatItemView : BindableListItemView<PriceTagFormatItemViewModel>
  {
    private TextView _nameTextView;
    private EditQuantityView _editQuantityView;

    public PriceTagFormatItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(
      context, layoutInflaterHolder, dataContext, parent, templateId)
    {
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableListItemView<PriceTagFormatItemViewModel>, PriceTagFormatItemViewModel> itemSet)
    {
      itemSet.Bind(_nameTextView).To(vm => vm.Name);
      itemSet.Bind(_editQuantityView.QuantityField).To(vm => vm.Quantity);
      itemSet.Bind(_editQuantityView.IncreaseButton).To(vm => vm.IncreaseCountCommand);
      itemSet.Bind(_editQuantityView.DecreaseButton).To(vm => vm.DecreaseCountCommand);
    }

    protected override void InitView(View itemView)
    {
      _nameTextView = itemView.FindViewById<TextView>(Resource.Id.nameTextView);
      _editQuantityView = itemView.FindViewById<EditQuantityView>(Resource.Id.editQuantityView);
      _editQuantityView.IsIntegerField = true;

      // Gone takes the units label out of the layout, so it leaves no empty space next to the
      // quantity.
      _editQuantityView.UnitsTextView.Visibility = ViewStates.Gone;
    }
  }
}
