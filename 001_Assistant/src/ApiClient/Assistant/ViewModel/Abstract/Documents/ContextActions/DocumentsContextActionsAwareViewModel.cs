/*
 * Adds a send-document-link context action to removable document view models. The command is
 * enabled only for documents with a non-empty client phone that are not deleted. When run, it
 * sends the link through the printable documents facade and reports any failure in a dialog that
 * shows the phone number.
 */
using System;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Exceptions;
using Assistant.Facades.Observable;
using Assistant.Resources;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;

namespace Assistant.ViewModel.Abstract.Documents.ContextActions
{
	/// <summary>
	/// View model экземпляра документа с действиями в контекстном меню
	/// </summary>
	/// <typeparam name="TEntity">Тип entity-класса конкретного документа</typeparam>
	/// <typeparam name="TInterfaceEntity">Тип интерфейса конкретного документа</typeparam>
    public abstract class DocumentsContextActionsAwareViewModel<TEntity, TInterfaceEntity> :
		RemovableDocumentsContextActionsAwareViewModel<TEntity, TInterfaceEntity>
		where TEntity : DocumentItemEntity<ActionType>
		where TInterfaceEntity : class, IDocumentItemEntity<ActionType> {
		
		protected DocumentsContextActionsAwareViewModel (
			IDialog dialog,
			IPrintableDocumentsItemsFacade<TEntity> printableDocumentsItemsFacade,
			ISafeCommand<int> deleteItemCommand,
			Func <DocumentStateEntity<ActionType>, TInterfaceEntity, int, Task> documentStateChangePostFunc,
			Func <TInterfaceEntity, Task> selectItemFunc,
			Func <int, TInterfaceEntity> getEntityFunc,
			Func <TInterfaceEntity, int> getIndexFunc)
			: base (
				dialog,
				printableDocumentsItemsFacade,
				deleteItemCommand,
				documentStateChangePostFunc,
				selectItemFunc,
				getEntityFunc,
				getIndexFunc) {
			// Both delegates receive the command parameter, so the enabled check and the send act
			// on the same entity.
			SendDocumentLinkCommand = new SafeAsyncCommand<TInterfaceEntity> ((entity) => SendDocumentLinkAsync (entity), (entity) => CanSendDocumentLink (entity), false);
		}

		public ISafeAsyncCommand<TInterfaceEntity> SendDocumentLinkCommand { get; }

		/// <summary>
		/// Returns false when the entity does not implement IClientInfoEntity: the null-conditional
		/// then yields a null phone, and the deleted check is skipped.
		/// </summary>
		protected static bool CanSendDocumentLink (TInterfaceEntity entity) {
			string? phoneNumber = (entity as IClientInfoEntity)?.ClientPhone;
			return phoneNumber != null && phoneNumber.IsNotEmpty () && !entity.DocumentState.CompositeStateEntity.IsDeleted;
		}

		
		private async Task SendDocumentLinkAsync(TInterfaceEntity entity)
		{
			string phoneNumber = string.Empty;
			if (entity is IClientInfoEntity)
			{
				phoneNumber = (entity as IClientInfoEntity).ClientPhone;
			}
			// Numbers with this prefix are refused locally; the dialog shows the same message as a
			// failed send, and the facade is never called.
			var phoneNumRes = phoneNumber.IsNotEmpty() && phoneNumber.StartsWith("38044");
			if (phoneNumRes)
			{
				var message = string.Format(Strings.CouldNotSendDocumentCodeForNumber, phoneNumber);
				await Dialog.ShowAsync(Strings.ErrorTitle, message, "Ок");
				return;
			}
			try
			{				
				// The send happens only when the facade held by the base class is printable;
				// otherwise the method ends without a dialog.
				if (DocumentsItemsFacade is IPrintableDocumentsItemsFacade<TEntity> printableFacade)
				{
					await printableFacade.SendDocumentLinkAsync(entity.Type, entity.Id, phoneNumber);
				}
			}
			catch (UnprocessableEntityException)
			{
				// This catch comes before the general one, so a request rejected as unprocessable
				// gets the wrong-format message instead of the generic one.
				var message = string.Format(Strings.CouldNotSendDocumentCodeWrongNumberFormat, phoneNumber);
				await Dialog.ShowAsync(Strings.ErrorTitle, message, "Ок");
			}
			catch (Exception exception)
			{
				// Any other failure is passed to Handle before the user is told.
				exception.Handle();
				var message = string.Format(Strings.CouldNotSendDocumentCodeForNumber, phoneNumber);
				await Dialog.ShowAsync(Strings.ErrorTitle, message, "Ок");
			}
		}
	}
}
