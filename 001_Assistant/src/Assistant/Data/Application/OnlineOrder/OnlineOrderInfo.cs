/*
 * Decides, from the current user's permissions, whether refusals on an online order may be edited
 * for a given document status.
 */
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Managers;

#nullable enable

namespace Assistant.Data.Application.OnlineOrder
{
	/// <summary>
	/// A wrapper class for the Online Order side menu.
	/// </summary>
	public class OnlineOrderInfo
	{
		private readonly IUserContext _userContext;

		public OnlineOrderInfo(IUserContext userContext)
		{
			_userContext = userContext;
		}

		/// <summary>
		/// CompletedNotPassed depends on permissions, Completed is never editable, and every other
		/// status is editable. HasFlag with a combined mask is true only when all of its bits are
		/// set. The second mask is a subset of the first, so the user needs at least Read, Write,
		/// Complete and TurnToWork, and null permissions give false.
		/// </summary>
		public bool GetIsRefusesEditable(OnlineOrderDocumentStatus status)
		{
			if (status == OnlineOrderDocumentStatus.CompletedNotPassed)
			{
				if
				(
					_userContext.GetCurrentUserPermissions().UserAccessPermissions is { } userPermissions &&
					(
						userPermissions.HasFlag
						(
							Entities.User.UserAccessPermission.OnlineOrderRead |
							Entities.User.UserAccessPermission.OnlineOrderWrite |
							Entities.User.UserAccessPermission.OnlineOrderAssignEmployee |
							Entities.User.UserAccessPermission.OnlineOrderComplete |
							Entities.User.UserAccessPermission.OnlineOrderCompleteAtStore |
							Entities.User.UserAccessPermission.OnlineOrderTakeToWork |
							Entities.User.UserAccessPermission.OnlineOrderTurnToWork
						)
						||
						userPermissions.HasFlag
						(
							Entities.User.UserAccessPermission.OnlineOrderRead |
							Entities.User.UserAccessPermission.OnlineOrderWrite |
							Entities.User.UserAccessPermission.OnlineOrderComplete |
							Entities.User.UserAccessPermission.OnlineOrderTurnToWork
						)
					)
				)
				{
					return true;
				}

				return false;
			}

			if (status == OnlineOrderDocumentStatus.Completed)
			{
				return false;
			}

			return true;
		}
	}
}
