/*
 * A marker type with no members for the error bodies carried by ApiException.Error.
 */
namespace RENRILIO.Data.Dtos
{
    public interface IErrorDto
    {
    }
}
