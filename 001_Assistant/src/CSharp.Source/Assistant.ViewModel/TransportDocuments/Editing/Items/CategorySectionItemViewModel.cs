/*
 * Builds the editable view of one category section of a transport document. The section item keeps
 * the conditions aimed at it, filters its properties by services scope and groups them by group
 * id, then turns each group into a concrete item view model. It shows or hides itself from
 * incoming condition values and forwards those values to its items. The city item picks a city
 * through navigation and writes its id back to the entity. The date item rebuilds its selectable
 * dates from the section's delivery intervals when the delivery type changes. Changes are
 * announced through the messenger, where the date item listens for section updates.
 */
using System.Collections.Immutable;
using Assistant.Collections;
using Assistant.Data;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Data.Entities.Documents.Services.Delivery.Intervals;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums.Services;
using Assistant.Extensions;
using Assistant.Messages.Services;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.TransportDocuments.Creating;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using RENRILIO.Messengers;
using RENRILIO.MVVM.Navigation.Managers;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.TransportDocuments.Editing.Items;

public class CategorySectionItemViewModel : ExpandableItemViewModel
{
    private readonly INavigationManager _navigationManager;
    private readonly IMessenger         _messenger;
    private readonly ServicesScope      _servicesScope;

    //если страницу сразу обновили, условие не должно работать
    private readonly bool _ignoreEmptyConditionsBeforeFirstUpdate;

    /// <summary>
    /// Full condition list of the document; Conditions keeps only the ones aimed at this section,
    /// while the full list is handed to every child item.
    /// </summary>
    public List<CategoryConditionEntity> AllConditions;

    private bool _isVisible = true;

    /// <summary>
    /// A section that is not expandable always starts expanded; an expandable one takes its stored
    /// IsExpanded. All fields and the Properties collection are set before ProduceProperties,
    /// because ProduceItem reads them.
    /// </summary>
    public CategorySectionItemViewModel(
        CategorySectionEntity categorySectionEntity,
        ILocalizationFacade localizationFacade,
        INavigationManager navigationManager,
        IMessenger messenger,
        List<CategoryConditionEntity> allConditions,
        ServicesScope servicesScope,
        bool ignoreEmptyConditionsBeforeFirstUpdate = false)
        : base(
            localizationFacade: localizationFacade,
            isExpanded: !categorySectionEntity.Expandable || categorySectionEntity.IsExpanded)
    {
        AllConditions = allConditions;
        _servicesScope = servicesScope;
        _ignoreEmptyConditionsBeforeFirstUpdate = ignoreEmptyConditionsBeforeFirstUpdate;
        CategorySectionEntity = categorySectionEntity;
        LocalizationFacade = localizationFacade;
        _navigationManager = navigationManager;
        _messenger = messenger;
        // Conditions whose DoFieldCode equals this section's name; only these decide the section's
        // visibility.
        Conditions = AllConditions.Where(condition => condition.DoFieldCode == CategorySectionEntity.Name).ToList();
        Properties = new SafeObservableCollection<MvxLocalizableItemViewModel>();
        ProduceProperties();
    }

    public List<CategoryConditionEntity> Conditions { get; }

    public CategorySectionEntity CategorySectionEntity { get; }
    public ILocalizationFacade LocalizationFacade { get; }
    public SafeObservableCollection<MvxLocalizableItemViewModel> Properties { get; }

    public bool IsExpandable => CategorySectionEntity.Expandable;

    public override string PropertyName => CategorySectionEntity.Label;

    public virtual bool IsVisible
    {
        get => _isVisible;
        // The callback copies the new value onto the entity, so visibility is kept with the
        // document data.
        set => SetProperty(ref _isVisible, value, () => CategorySectionEntity.IsVisible = _isVisible);
    }

    /// <summary>
    /// Each incoming field is matched to at most one condition, the first whose IfFieldCode equals
    /// the field code, and a non-None outcome is collected. With outcomes Show and Hide the section
    /// hides; with only Show outcomes, or none at all, it stays visible. Child items are updated
    /// only while the section is visible, so a hidden section's items keep their previous state.
    /// </summary>
    public void UpdateToConditions(List<ConditionItemEntity> conditionItemEntities, bool firstInit)
    {
        var actions = new List<ConditionAction>();
        conditionItemEntities
            .ForEach(fieldItem =>
            {
                var conditionEntity = Conditions.FirstOrDefault(x => x.IfFieldCode == fieldItem.Code);
                if (conditionEntity == null)
                    return;
                var action = conditionEntity.Equal(fieldItem.Value);
                if (action != ConditionAction.None)
                    actions.Add(action);
            });

        // All on an empty list is true, so a section with no matching condition is visible.
        IsVisible = actions.All(action => action == ConditionAction.Show);
        if (IsVisible)
        {
            Properties.ForEach(property =>
            {
                if (property is SectionPropertyItemViewModel itemProperty)
                    itemProperty.UpdateToConditions(conditionItemEntities, firstInit);
                if (property is MultipleSectionPropertyItemViewModel multipleProperty)
                    multipleProperty.UpdateToConditions(conditionItemEntities, firstInit);
            });
        }
    }

    /// <summary>
    /// Persists the new expand state on the entity, then publishes a section update so listening
    /// items can react.
    /// </summary>
    protected override void OnExpandStateChanged()
    {
        base.OnExpandStateChanged();

        if (CategorySectionEntity != null)
            CategorySectionEntity.IsExpanded = IsExpanded;

        RaiseInfoPropertyChanged();
    }

    /// <summary>
    /// Properties outside the current scope are dropped; the remaining ones become one item per
    /// GroupId, and ReplaceWith swaps the collection's contents.
    /// </summary>
    private void ProduceProperties()
    {
        var proserties = CategorySectionEntity.Properties
            .Where(prop => prop.Scopes.Contains(_servicesScope))
            .GroupBy(x => x.GroupId)
            .Select(ProduceItem);

        Properties.ReplaceWith(proserties);
    }

    private MvxLocalizableItemViewModel ProduceItem(IGrouping<string, SectionPropertyEntity> grouping)
    {
        // A group of several properties becomes one combined item; a single property is dispatched
        // on its Type string.
        if (grouping.Count() > 1)
            return new MultipleSectionPropertyItemViewModel(CategorySectionEntity, grouping.ToImmutableList(), LocalizationFacade, _navigationManager, _messenger, AllConditions,
                _ignoreEmptyConditionsBeforeFirstUpdate);

        var propertyEntity = grouping.First();
        // A string with Length 33 gets the long text item, one with Length 32 the regular string
        // item. Any unlisted type throws, which makes building the whole section fail.
        return propertyEntity.Type switch
        {
            "string" => propertyEntity.Length > 32
                ? new LongTextSectionPropertyItemViewModel(propertyEntity, LocalizationFacade, _messenger, AllConditions,
                    _ignoreEmptyConditionsBeforeFirstUpdate)
                : new StringSectionPropertyItemViewModel(propertyEntity, LocalizationFacade, _messenger, AllConditions,
                    _ignoreEmptyConditionsBeforeFirstUpdate),
            "phoneNumber" => new PhoneNumberSectionPropertyItemViewModel(propertyEntity, LocalizationFacade, _messenger, AllConditions,
                _ignoreEmptyConditionsBeforeFirstUpdate),
            "bool" => new BoolSectionPropertyItemViewModel(propertyEntity, LocalizationFacade, _messenger, AllConditions, _ignoreEmptyConditionsBeforeFirstUpdate),
            "date" => new DateSectionPropertyItemViewModel(CategorySectionEntity, propertyEntity, LocalizationFacade, _messenger, AllConditions,
                _ignoreEmptyConditionsBeforeFirstUpdate),
            "time" => new TimeSectionPropertyItemViewModel(CategorySectionEntity, propertyEntity, LocalizationFacade, _messenger, AllConditions,
                _ignoreEmptyConditionsBeforeFirstUpdate),
            "city" => new CitySectionPropertyItemViewModel(propertyEntity, LocalizationFacade, _navigationManager, _messenger, AllConditions,
                _ignoreEmptyConditionsBeforeFirstUpdate),
            "street" => new StreetSectionPropertyItemViewModel(propertyEntity, LocalizationFacade, _navigationManager, _messenger, AllConditions, GetCityId(),
                _ignoreEmptyConditionsBeforeFirstUpdate),
            "select" => new SelectSectionPropertyItemViewModel(propertyEntity, LocalizationFacade, _messenger, AllConditions, _ignoreEmptyConditionsBeforeFirstUpdate),
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>
    /// Does nothing when no messenger was supplied.
    /// </summary>
    protected void RaiseInfoPropertyChanged()
    {
        if (_messenger is not null)
        {
            var message = new ServiceDocumentsSectionInfoUpdatedMessage(this);
            _messenger.Publish(message);
        }
    }

    /// <summary>
    /// Reads the SettlementId property (name matched ignoring case) as a string, or null when it is
    /// missing or has no value; it is read once, when the street item is built.
    /// </summary>
    private string GetCityId()
    {
        return CategorySectionEntity.Properties
            .FirstOrDefault(x => string.Equals(x.Name, "SettlementId", StringComparison.InvariantCultureIgnoreCase))
            ?.Value?.ToString();
    }
}

public class CitySectionPropertyItemViewModel : SectionPropertyItemViewModel
{
    private readonly INavigationManager _navigationManager;
    /// <summary>
    /// Set directly by SetDefaultCity during construction, so restoring a stored city publishes no
    /// message.
    /// </summary>
    private SectionPropertyValueEntity? _selectedCity;

    public CitySectionPropertyItemViewModel(SectionPropertyEntity propertyEntity,
        ILocalizationFacade localizationFacade,
        INavigationManager navigationManager,
        IMessenger messenger,
        List<CategoryConditionEntity> conditions,
        bool ignoreEmptyConditionsBeforeFirstUpdate = false) : base(propertyEntity, localizationFacade, messenger, conditions, ignoreEmptyConditionsBeforeFirstUpdate)
    {
        _navigationManager = navigationManager;
        SelectCityCommand = new SafeAsyncCommand(SelectCityAsync);
        SetDefaultCity();
    }

    public ISafeAsyncCommand SelectCityCommand { get; }

    public string? SelectedCityName => SelectedCity?.Name;

    public SectionPropertyValueEntity? SelectedCity
    {
        get => _selectedCity;
        // On a change this refreshes the displayed name, publishes the selected city id, writes
        // that id into the entity and adds the city to Values when no option has that id, so
        // SetDefaultCity can find it again later.
        private set => SetProperty(ref _selectedCity, value, () =>
        {
            RaisePropertyChanged(nameof(SelectedCityName));
            var message = new ServiceDocumentsCitySelectedMessage(this, _selectedCity?.Id.ToString());
            Messenger.Publish(message);
            PropertyEntity.Value = _selectedCity?.Id;

            if (_selectedCity != null)
            {
                if (!PropertyEntity.Values.Select(x => x.Id).Contains(PropertyEntity.Value))
                {
                    PropertyEntity.Values.Add(_selectedCity);
                }
            }

            RaiseInfoPropertyChanged();
        });
    }

    /// <summary>
    /// Counts as empty only when no city is chosen and the base rule also reports it empty.
    /// </summary>
    public override bool IsEmptyWhileRequired => SelectedCity == null && base.IsEmptyWhileRequired;

    private async Task SelectCityAsync()
    {
        var res = await _navigationManager.NavigateAsync<TransportDocumentsSelectCityViewModel, SectionPropertyEntity, CityItemViewModel>(PropertyEntity);
        // A null navigation result keeps the current city.
        SelectedCity = res != null ? new SectionPropertyValueEntity(res.CityId, res.Title) : SelectedCity;
    }

    /// <summary>
    /// Restores a city only when the entity holds a non-blank value and has options; ids are
    /// compared as strings, and no match leaves the selection null.
    /// </summary>
    private void SetDefaultCity()
    {
        if (PropertyEntity.Value == null || string.IsNullOrWhiteSpace(PropertyEntity.Value.ToString()))
            return;
        
        if (PropertyEntity.Values.IsEmpty())
            return;

        _selectedCity = PropertyEntity.Values.FirstOrDefault(x => x.Id.ToString() == PropertyEntity.Value.ToString());
    }
}

public class DateSectionPropertyItemViewModel : SectionPropertyItemViewModel
{
    private readonly CategorySectionEntity _categorySectionEntity;

    private DateTimeOffsetRange? _selectedValue;

    /// <summary>
    /// Starts as null; UpdateDefaultValues rebuilds the dates only when the delivery type differs
    /// from this value.
    /// </summary>
    private long? _deliveryTypeId;

    public DateSectionPropertyItemViewModel(CategorySectionEntity categorySectionEntity,
        SectionPropertyEntity propertyEntity,
        ILocalizationFacade localizationFacade,
        IMessenger messenger,
        List<CategoryConditionEntity> conditions,
        bool ignoreEmptyConditionsBeforeFirstUpdate = false) : base(propertyEntity, localizationFacade, messenger, conditions, ignoreEmptyConditionsBeforeFirstUpdate)
    {
        _categorySectionEntity = categorySectionEntity;
        // The stored value is parsed and reduced to a one-day range on its date; a blank value
        // means no selection.
        var defaultDate = PropertyEntity.Value == null || string.IsNullOrWhiteSpace(PropertyEntity.Value.ToString()) ? null : (DateTimeOffset?) DateTimeOffset.Parse(PropertyEntity.Value.ToString());
        _selectedValue = defaultDate == null ? null : new DateTimeOffsetRange(defaultDate.Value.Date, defaultDate.Value.Date, "dd.MM.yyyy");
        Values = new List<DateTimeOffsetRange>();
        UpdateDefaultValues();
    }

    public List<DateTimeOffsetRange> Values { get; private set; }

    public string Value => SelectedValue?.ToString() ?? string.Empty;

    public DateTimeOffsetRange? SelectedValue
    {
        get => _selectedValue;
        set
        {
            if (SetProperty(ref _selectedValue, value, () => RaisePropertyChanged(() => Value)))
            {
                // Stores the start day in year-month-day form, or null when the selection is
                // cleared.
                PropertyEntity.Value = _selectedValue?.From.Date.ToString("yyyy-MM-dd");
                RaiseInfoPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Every section update re-checks the delivery type, so dates follow a change made in another
    /// item.
    /// </summary>
    protected override void OnServiceDocumentSectionInfoUpdated(ServiceDocumentsSectionInfoUpdatedMessage obj)
    {
        base.OnServiceDocumentSectionInfoUpdated(obj);
        UpdateDefaultValues();
    }

    private void UpdateDefaultValues()
    {
        // Only a boxed long is accepted; any other value type reads as null. When both this and
        // the cached id are null, as in a fresh item without a delivery type, nothing is rebuilt
        // and Values stays empty.
        var deliveryType = _categorySectionEntity.GetProperty("DeliveryTypeId", ServicesScope.Calc)?.Value as long?;
        var deliveryTypeId = deliveryType;

        if (deliveryTypeId == _deliveryTypeId)
            return;

        _deliveryTypeId = deliveryTypeId;

        // The selection is reset from the stored entity value before the list is rebuilt, so
        // UpdateValues matches against the saved date.
        var defaultDate = PropertyEntity.Value == null || string.IsNullOrWhiteSpace(PropertyEntity.Value.ToString()) ? null : (DateTimeOffset?) DateTimeOffset.Parse(PropertyEntity.Value.ToString());
        _selectedValue = defaultDate == null ? null : new DateTimeOffsetRange(defaultDate.Value.Date, defaultDate.Value.Date, "dd.MM.yyyy");

        UpdateValues();
    }

    private void UpdateValues()
    {
        Values = GetValues();
        // Keeps the selected day when it is among the new dates, otherwise falls back to the first
        // date; with an empty list the selection becomes null.
        SelectedValue = Values.FirstOrDefault(x => x.From.Date == SelectedValue?.From.Date) ?? Values.FirstOrDefault();
        RaisePropertyChanged(nameof(Values));
    }

    /// <summary>
    /// Uses the interval set for the current delivery type; with no such set, or no intervals at
    /// all, the list is empty. Several intervals on one day give a single one-day entry.
    /// </summary>
    private List<DateTimeOffsetRange> GetValues()
    {
        var values = _categorySectionEntity
            .Intervals?
            .FirstOrDefault(x => x.DeliveryTypeId == _deliveryTypeId);

        if (values is null)
            return new List<DateTimeOffsetRange>();

        return values.DeliveryIntervals
            .Select(interval => interval.Date.Date)
            .Distinct()
            .Select(date => new DateTimeOffsetRange(date, date, "dd.MM.yyyy"))
            .ToList();
    }
}
