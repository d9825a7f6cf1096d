using Assistant.Collections;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.ProductDetails;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Product.Details;

/// <summary>
/// Lists product properties: fixed trade rows (department, subdepartment, for-request flag, Nds
/// type) followed by the product's own property groups.
/// </summary>
public class ProductPropertiesViewModel : ProductChildViewModel<HistoryProductEntity>
{
    #region Values

    private HistoryProductEntity _productEntity;

    #endregion

    public SafeObservableCollection<MvxItemViewModel> Items { get; }

    #region Constructor

    public ProductPropertiesViewModel()
    {
        Items = new SafeObservableCollection<MvxItemViewModel>();
    }

    #endregion

    #region Overridden

    public override void Prepare(HistoryProductEntity parameter)
    {
        _productEntity = parameter;
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        var items = GetProductPropertiesViewModels();

        await Items.ReplaceWithAsync(items);
    }

    #endregion

    #region Helpers

    /// <summary>
    /// The fixed rows are always built and read _productEntity without a null check, so Prepare
    /// must receive a product.
    /// </summary>
    private IEnumerable<MvxItemViewModel> GetProductPropertiesViewModels()
    {
        var items = new List<MvxItemViewModel>();

        var tradeDocumentTitle = new ProductPropertiesGroupTitleViewModel(Strings.TradeDocumentsProductPropertiesGroupTitle);

        items.Add(tradeDocumentTitle);
        items.AddRange(GetDepartmentProductProperties());
        items.AddRange(GetTradeProductProperties());

        // Without extra property groups, the list ends after the fixed rows.
        if (_productEntity?.Properties is null || _productEntity.Properties.IsEmpty())
            return items;

        items.AddRange(GetProductProperties());

        return items;
    }

    private IEnumerable<MvxItemViewModel> GetDepartmentProductProperties()
    {
        var departmentGroup = new GroupPropertyEntity(
            groupCode: "DepartmentName",
            groupName: Strings.DepartamentString,
            properties: new List<PropertyValueEntity> { new PropertyValueEntity(_productEntity.DepartmentCode, _productEntity.DepartmentName) });

        var department = new ProductPropertiesItemViewModel(departmentGroup);
        yield return department;

        // Only the subdepartment name is passed, whereas the department row also carries its code.
        var subdepartmentGroup = new GroupPropertyEntity(
            groupCode: "SubDepartmentName",
            groupName: Strings.SubDepartmentString,
            properties: new List<PropertyValueEntity> { new PropertyValueEntity(_productEntity.SubDepartmentName) });

        var subdepartment = new ProductPropertiesItemViewModel(subdepartmentGroup);
        yield return subdepartment;
    }

    private IEnumerable<MvxItemViewModel> GetTradeProductProperties()
    {

        // Shows Yes or No as text, with an empty second value.
        var forRequestGroup = new GroupPropertyEntity(
            groupCode: "IsForRequest",
            groupName: Strings.IsForRequestFlagText,
            properties: new List<PropertyValueEntity>
                { new PropertyValueEntity(_productEntity.IsForRequest ? Strings.YesTitle : Strings.NoTitle, string.Empty) });

        var item = new ProductPropertiesItemViewModel(forRequestGroup);
        yield return item;

        // NdsValue is a fraction: 0.2 shows "20%". The int cast truncates, so 0.075 shows "7%".
        var ndsTypeGroup = new GroupPropertyEntity(
            groupCode: "NdsTypeId",
            groupName: Strings.NdsTypeIdGroupTitle,
            properties: new List<PropertyValueEntity>
                { new PropertyValueEntity(_productEntity.ToNdsTypeDescription(), $"{(int)(_productEntity.NdsValue*100)}%") });

        var ndsType = new ProductPropertiesItemViewModel(ndsTypeGroup);
        yield return ndsType;
    }

    /// <summary>
    /// Groups without properties are skipped together with their title, so no empty headers appear.
    /// </summary>
    private IEnumerable<MvxItemViewModel> GetProductProperties()
    {
        foreach (var propertyGroup in _productEntity?.Properties)
        {
            if (propertyGroup.GroupProperties is null || propertyGroup.GroupProperties.Count == 0)
                continue;

            var groupTitle = new ProductPropertiesGroupTitleViewModel(propertyGroup.GroupName);
            yield return groupTitle;

            foreach (var property in propertyGroup.GroupProperties)
            {
                var itemViewModel = new ProductPropertiesItemViewModel(property);
                yield return itemViewModel;
            }
        }
    }

    #endregion
}
