/*
 * Edits the Calc-scoped sections of one service category, and closes the page when saving. Prepare
 * must run before InitializeAsync, because initialization reads the category stored there.
 * InitializeAsync builds one item per Calc section and then applies the category's conditions to
 * them. Later, each section-updated message applies the conditions again and re-checks whether
 * saving is allowed. Item view models write values directly onto the category's property entities,
 * so CanSave inspects those entities.
 */
using Assistant.Collections;
using Assistant.Data;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.EventArgs.Services;
using Assistant.Messages.Services;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using Assistant.ViewModel.TransportDocuments.Editing.Items;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RENRILIO.Exceptions;
using Assistant.Data.Entities.Documents.Catalog;
using RENRILIO.Localization.ViewModels;
using Assistant.Extensions;

namespace Assistant.ViewModel.TransportDocuments.Editing;

public class TransportDocumentEditInfoViewModel : PageViewModel<ServicesEditEventArgs, object>
{
    private CategoryEntity _categoryEntity;
    private bool _isUnfilledSavingAllowed;

    public SafeObservableCollection<MvxLocalizableItemViewModel> Items { get; }

    public string Title => _categoryEntity.Label;

    public ISafeAsyncCommand SaveCommand { get; }

    public CustomerAgentSectionViewModel? CustomerAgentSelector { get; set; }


    public TransportDocumentEditInfoViewModel()
    {
        Items = new SafeObservableCollection<MvxLocalizableItemViewModel>();
        SaveCommand = new SafeAsyncCommand(SaveAsync, CanSave);
        // The subscription is tied to the page's Disposables, so it ends when the page is
        // disposed.
        Messenger.Subscribe((ServiceDocumentsSectionInfoUpdatedMessage _) => OnSectionInfoUpdated()).DisposeWith(Disposables);
    }

    #region PAGEVIEWMODEL
    public override void Prepare(ServicesEditEventArgs parameter)
    {
        _categoryEntity = parameter.CategoryEntity;
        CustomerAgentSelector = parameter.CustomerAgentSection;
        _isUnfilledSavingAllowed = parameter.IsUnfilledSavingAllowed;
    }
    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        // Each item gets its own list copied from the category conditions. Null items, which
        // happen when an agent section meets an unset selector, are dropped.
        var itemViewModels = _categoryEntity.Sections
            .Where(section => section.Scopes.Contains(Data.Enums.Services.ServicesScope.Calc))
            .Select(section => ProduceItem(section, [.. _categoryEntity.Conditions])).Where(x => x is not null);
        await Items.ReplaceWithAsync(itemViewModels);
        UpdateToItemConditions();
    }
    #endregion

    /// <summary>
    /// A section that has a property named agentId, matched case-insensitively, is represented by
    /// the selector supplied in the navigation parameter instead of a new section item.
    /// </summary>
    private MvxLocalizableItemViewModel ProduceItem(CategorySectionEntity entity, List<CategoryConditionEntity> conditions) =>
        entity.Properties.Any(x => string.Equals(x.Name, "agentId", StringComparison.InvariantCultureIgnoreCase))
            ? CustomerAgentSelector
            : new CategorySectionItemViewModel(entity, LocalizationFacade, NavigationManager, Messenger, conditions, Data.Enums.Services.ServicesScope.Calc);

    private void OnSectionInfoUpdated()
    {
        UpdateToItemConditions();
        SaveCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Nothing is persisted here; the values already live on the entities, so saving only closes
    /// the page.
    /// </summary>
    private Task SaveAsync(CancellationToken cancellationToken) => CloseAsync();

    /// <summary>
    /// A property counts as unfilled when it is Calc-scoped, visible and required, sits in a Calc
    /// section that is visible and not expandable or else expanded, and its value is null or prints
    /// as whitespace. For example, a value of "  " is unfilled.
    /// </summary>
    private bool CanSave()
    {
        var unfilledSections = _categoryEntity.Sections
            .Where(section => section.Scopes.Contains(Data.Enums.Services.ServicesScope.Calc))
            .Where(section => section is { IsVisible: true, Expandable: false } || section.IsExpanded)
            .SelectMany(section => section.Properties.Where(property => property.Scopes.Contains(Data.Enums.Services.ServicesScope.Calc)))
            .Where(property => property is { IsVisible: true, Required: true })
            .Where(property => property.Value is null || string.IsNullOrWhiteSpace(property.Value.ToString())).ToArray();
        // The prepare flag allows saving even when required fields are empty.
        return _isUnfilledSavingAllowed || unfilledSections.Length == 0;
    }

    private void UpdateToItemConditions(bool firstInit = false)
    {
        var categorySectionViewModels = Items.OfType<CategorySectionItemViewModel>().ToList();
        foreach (var viewModel in categorySectionViewModels)
        {
            // Sections without conditions need no update.
            if (viewModel.AllConditions.IsEmpty())
                continue;
            var conditionCodes = viewModel.AllConditions.Select(condition => condition.IfFieldCode).ToList();
            // Controlling properties are searched across all sections of the category, matching
            // condition IfFieldCode to property Name.
            var ifProperties = _categoryEntity.Sections.SelectMany(x => x.Properties).Where(x => conditionCodes.Contains(x.Name)).ToList();
            if (ifProperties == null || ifProperties.IsEmpty())
                continue;
            var conditionItemEntityList = ifProperties
                .Select(formField => new Data.Entities.Crm.ClientForm.Fields.ConditionItemEntity(formField.Name, formField.Value)).ToList();
            viewModel.UpdateToConditions(conditionItemEntityList, firstInit);
        }
    }

}
