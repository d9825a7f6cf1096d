/*
 * A marker interface with no members that types in the view model namespace can carry.
 */
namespace RENRILIO.ViewModel;

public interface IMvxItemViewModel
{
}
