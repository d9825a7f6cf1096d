/*
 * Common shape of a document list item: identity, name, creation time, type and a state. The state
 * is parameterised by the struct action type the document supports.
 */
using System;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Catalog;

namespace Assistant.Data.Entities.Documents
{
    public interface IDocumentItemEntity<TActionType> where TActionType : struct
    {
        long Id { get; }

        string Name { get; }

        DateTimeOffset DateOfCreation { get; }

		DocumentStateEntity<TActionType> DocumentState { get; }

        DocumentType Type { get; }
    }
}
