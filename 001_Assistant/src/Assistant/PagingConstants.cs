/*
 * Holds the default page size of 20 items for paged loading.
 */
namespace Assistant.Common;

public class PagingConstants
{
    public const int DefaultPageSize = 20;
}
