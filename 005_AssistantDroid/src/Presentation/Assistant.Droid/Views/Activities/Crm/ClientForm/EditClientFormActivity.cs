/*
 * Shows the edit screen for a client form: a fixed header of client details, a list of editable
 * form fields, a back button and a save button, all bound to EditClientFormViewModel. InitView
 * looks up each control into a field, and CreateBindings then wires those fields to the view
 * model, so InitView has to have run first or the bindings would target null views. The field list
 * mixes item types, and each item view model type in FormFields is paired with its own view holder
 * and item layout. Each header row pairs a localized title with a value taken from the view model.
 */
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Views.Controls;
using Assistant.Droid.ViewHolders.Crm.ClientForm;
using Assistant.Extensions;
using Assistant.ViewModel.Crm.ClientForm.Editing;
using Assistant.ViewModel.Crm.ClientForm.Items;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Assistant.Droid.Views.Activities.Abstract;
using SR = Assistant.Resources.Strings;

namespace Assistant.Droid.Views.Activities.Crm.ClientForm;

[Android.App.Activity(Label = "EditClientFormActivity")]
[MvxActivityPresentation]
public class EditClientFormActivity : AssistantBaseActivity<EditClientFormViewModel>
{
    private ImageButton _backButton;
    private TextView _titleTextView;
    private ClientFormHeaderControl _clientFormHeader;

    private MvxRecyclerView _recyclerView;
    private MaterialButton _bottomActionButton;

    /// <summary>
    /// Hands the layout resource to the base activity; every id looked up in InitView is expected
    /// to be in activity_edit_clientform.
    /// </summary>
    public EditClientFormActivity()
        : base(Resource.Layout.activity_edit_clientform)
    {
    }

    protected override void InitView()
    {
        base.InitView();

        _backButton = FindViewById<ImageButton>(Resource.Id.backButton);
        _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);

        _clientFormHeader = FindViewById<ClientFormHeaderControl>(Resource.Id.clientFormHeader);
        _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
        // The save button is looked up under the id doneButton; its text is set by the SaveTitle
        // localization binding below.
        _bottomActionButton = FindViewById<MaterialButton>(Resource.Id.doneButton);
    }

    protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<EditClientFormViewModel>, EditClientFormViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // With no For, this binding uses the control's default binding target, so only the command
        // is named here.
        bindingSet.Bind(_backButton)
            .To(vm => vm.CloseCommand);

        bindingSet.Bind(_titleTextView)
            .To(vm => vm.Title);

        // Registers one view holder and item layout per field type: for example, a
        // ClientFormDoubleFieldItemViewModel in FormFields is shown with
        // ClientFormDoubleFieldViewHolder inflated from item_clientform_field_double. Six item
        // types are registered, the first through BindMultiItems and the rest through chained
        // BindItem calls.
        bindingSet.Bind(_recyclerView
                .BindMultiItems<RecyclerViewBindableAdapter, ClientFormStringFieldItemViewModel, ClientFormStringFieldViewHolder>(BindingContext, Resource.Layout.item_clientform_field_string)
                .BindItem<ClientFormDoubleFieldItemViewModel, ClientFormDoubleFieldViewHolder>(Resource.Layout.item_clientform_field_double)
                .BindItem<ClientFormBooleanFieldItemViewModel, ClientFormBooleanFieldViewHolder>(Resource.Layout.item_clientform_field_boolean)
                .BindItem<ClientFormTagFieldItemViewModel, ClientFormTagFieldViewHolder>(Resource.Layout.item_clientform_field_tag)
                .BindItem<ClientFormLocationFieldItemViewModel, ClientFormLocationFieldViewHolder>(Resource.Layout.item_clientform_field_location)
                .BindItem<ClientFormCompanyFieldItemViewModel, ClientFormCompanyFieldViewHolder>(Resource.Layout.item_clientform_field_company))
            .For(v => v.ItemsSource)
            .To(vm => vm.FormFields);

        bindingSet.Bind(_bottomActionButton)
            .To(vm => vm.ConfirmChangesCommand);

        bindingSet.Bind(_bottomActionButton)
            .For(v => v.Text)
            .ToLocalizationId(nameof(SR.SaveTitle));

        // Each header row below follows the same pattern: its title text comes from a localized
        // string and its value text from a view model property.
        bindingSet.Bind(_clientFormHeader.NameField.TitleTextView)
            .ToLocalizationId(nameof(SR.DocumentClientName));
        bindingSet.Bind(_clientFormHeader.NameField.ValueTextView)
            .To(vm => vm.FullName);

        bindingSet.Bind(_clientFormHeader.PhoneField.TitleTextView)
            .ToLocalizationId(nameof(SR.DocumentClientPhone));
        bindingSet.Bind(_clientFormHeader.PhoneField.ValueTextView)
            .To(vm => vm.Phone);

        bindingSet.Bind(_clientFormHeader.BirthDateField.TitleTextView)
            .ToLocalizationId(nameof(SR.DocumentClientBirthDate));
        bindingSet.Bind(_clientFormHeader.BirthDateField.ValueTextView)
            .To(vm => vm.BirthDate);

        bindingSet.Bind(_clientFormHeader.EmailField.TitleTextView)
            .ToLocalizationId(nameof(SR.DocumentClientEmail));
        bindingSet.Bind(_clientFormHeader.EmailField.ValueTextView)
            .To(vm => vm.Email);

        bindingSet.Bind(_clientFormHeader.GenderField.TitleTextView)
            .ToLocalizationId(nameof(SR.DocumentClientGender));
        bindingSet.Bind(_clientFormHeader.GenderField.ValueTextView)
            .To(vm => vm.Gender);

        bindingSet.Bind(_clientFormHeader.HasCarField.TitleTextView)
            .ToLocalizationId(nameof(SR.DocumentClientHasCar));
        bindingSet.Bind(_clientFormHeader.HasCarField.ValueTextView)
            .To(vm => vm.HasCar);

        bindingSet.Bind(_clientFormHeader.HasChildrenField.TitleTextView)
            .ToLocalizationId(nameof(SR.DocumentClientHasChildren));
        bindingSet.Bind(_clientFormHeader.HasChildrenField.ValueTextView)
            .To(vm => vm.HasChildren);

        bindingSet.Bind(_clientFormHeader.ExpertField.TitleTextView)
            .ToLocalizationId(nameof(SR.DocumentClientExpertName));
        bindingSet.Bind(_clientFormHeader.ExpertField.ValueTextView)
            .To(vm => vm.Expert);

        // The expert row is shown only while HasExpert is true; its title and value are still
        // bound while it is hidden.
        bindingSet.Bind(_clientFormHeader.ExpertField)
            .For(v => v.BindVisible())
            .To(vm => vm.HasExpert);
    }
}
