/*
 * Navigation parameter for a document details screen. It is built either from a full document
 * entity or from only an id and a document type.
 */
using System;
using Assistant.Data.Enums.Catalog;
using MvvmCross.ViewModels;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities;

namespace Assistant.NavigationArgs
{
    public class DocumentDetailsNavigationArgs<TDocumentEntity, TActionType> where TDocumentEntity : IDocumentItemEntity<TActionType>
                                                                             where TActionType : struct
    {
        public DocumentDetailsNavigationArgs(TDocumentEntity documentItemEntity)
        {
            DocumentItemEntity = documentItemEntity;
            DocumentId = documentItemEntity.Id;
            DocumentType = documentItemEntity.Type;
        }
        
        /// <summary>
        /// This overload leaves DocumentItemEntity at its default, which is null for reference
        /// types, so receivers then have only DocumentId and DocumentType.
        /// </summary>
        public DocumentDetailsNavigationArgs(long documentId, DocumentType documentType)
        {
            DocumentId = documentId;
            DocumentType = documentType;
        }

        public TDocumentEntity DocumentItemEntity { get; }
        
        public long DocumentId { get; }
        
        public DocumentType DocumentType { get; }
    }
}
