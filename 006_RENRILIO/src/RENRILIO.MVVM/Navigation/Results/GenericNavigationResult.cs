/*
 * Holds one navigation result of any type in a read-only property.
 */
namespace RENRILIO.MVVM.Navigation.Results;

public class GenericNavigationResult<TResult>
{
	public GenericNavigationResult(TResult result)
	{
		Result = result;
	}

	public TResult Result { get; }
}
