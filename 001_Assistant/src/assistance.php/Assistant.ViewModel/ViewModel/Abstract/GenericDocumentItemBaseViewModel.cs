/*
 * Base for removable document list items that wrap a document entity. It exposes the entity's
 * formatted name, creation date and state. The menu toggle hands the entity to a command supplied
 * by the owner, which builds the context menu.
 */
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Extensions;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.Abstract
{
    public abstract class GenericDocumentItemBaseViewModel<TEntity, TActionType> : RemovableItemViewModel
        where TEntity : class, IDocumentItemEntity<TActionType>
        where TActionType : struct
    {
        /// <summary>
        /// Supplied by the owner list. It receives the entity rather than this view model, so the
        /// owner can build menu actions from document data alone.
        /// </summary>
        private readonly ISafeCommand<TEntity> _createContextMenuCommand;
        
        protected GenericDocumentItemBaseViewModel(TEntity documentEntity, ISafeCommand<TEntity> createContextMenuCommand, 
            ILocalizationFacade localizationFacade, long id, string name) 
            : base(localizationFacade, id, name)
        {
            _createContextMenuCommand = createContextMenuCommand;
            
            Entity = documentEntity;
            
            ToggleMenuCommand = new SafeCommand(ToggleMenu);
        }

        public TEntity Entity { get; }

        /// <summary>
        /// A null entity name yields null instead of a formatted title.
        /// </summary>
        public virtual string Name => Entity.Name?.GetDocumentFormattedTitle();
        
        public DateTimeOffset DateOfCreation => Entity.DateOfCreation;
        
        public abstract string Subtitle { get; }

        public abstract string CreatedAt { get; }
        
        public DocumentStateEntity<TActionType> DocumentState => Entity.DocumentState;
        
        public ISafeCommand ToggleMenuCommand { get; }
        
        private void ToggleMenu()
        {
            // If no command was supplied, toggling the menu does nothing.
            _createContextMenuCommand?.Execute(Entity);
        }
    }
}
