/*
 * Sale line with no members of its own; it reuses BaseDocumentItemShortDto.
 */
namespace Assistant.Data.Dtos.Documents.Sales;

public class SaleItemBaseDto : BaseDocumentItemShortDto
{
}
