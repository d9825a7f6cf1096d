/*
 * Gives a CRM response outcome. Error is value 0, so it is the default.
 */
namespace Assistant.Data.Entities.Crm;

public enum CrmResponseStatus
{
    Error,
    
    Success
}
