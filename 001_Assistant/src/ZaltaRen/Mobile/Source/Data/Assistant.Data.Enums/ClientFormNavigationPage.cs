/*
 * Pages a client form can navigate to.
 */
namespace Assistant.Data.Enums;

public enum ClientFormNavigationPage
{
    EcusInfo
}
