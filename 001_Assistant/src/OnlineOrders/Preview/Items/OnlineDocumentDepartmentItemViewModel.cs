/*
 * A title-less section row that shows a department name followed by a sub-department name.
 */
using Assistant.Data.Entities.Organization;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class OnlineDocumentDepartmentItemViewModel : SectionItemViewModel
    {
        public OnlineDocumentDepartmentItemViewModel(DepartmentEntity departmentEntity, SubDepartmentEntity subDepartmentEntity, ILocalizationFacade localizationFacade) : base(
            string.Empty, localizationFacade)
        {
            // With no sub-department, the null-conditional gives null, which concatenates as
            // empty. The result then ends with the separator, e.g. "Sales / ".
            DepartmentTitle = departmentEntity.FullName + " / " + subDepartmentEntity?.FullName;
        }

        public string DepartmentTitle { get; }
    }
}
