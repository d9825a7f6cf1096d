/*
 * Lists the value kinds a filter property can hold. Unknown is the default.
 */
namespace Assistant.Data.Dtos.Documents.Online.Filtering;

public enum FilterPropertyValueType
{
    Unknown,
    Date,
    List,
    Bool,
    Statuses,
    StatusesCvz,
    PaymentStatuses,
    Departments,
    AuthorId,
    AssigneeCvzId,
}
