/*
 * Lists the client form modes: preview, edit and create.
 */
namespace Assistant.ViewModel.Crm.ClientForm;

public enum ClientFormNavigationMode
{
    Preview,
    Edit,
    Create
}
