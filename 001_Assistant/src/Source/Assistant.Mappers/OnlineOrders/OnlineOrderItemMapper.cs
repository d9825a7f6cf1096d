/*
 * Converts online order DTOs into the list-row entity and the detailed order entity, and flattens
 * an order's virtual-store quantities into placement DTOs. Both overloads that take root DTOs read
 * everything from dto.Data. They map departments, employees and sub-departments through helper Map
 * methods, and they replace a null QuickActions list with an empty one. The details overload also
 * carries barcode, basis, movement and provision fields, and it converts the order's goods through
 * the good mapper. The remaining overloads convert cancel types and sub-departments element by
 * element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Dtos.Documents.Online.Details;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Entities.Organization;
using Assistant.Data.Entities.User;
using Assistant.Data.Enums;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Extensions;
using Assistant.Mappers.OnlineOrders.Details;
using Assistant.Mappers.OnlineOrders.Filtering;
using RENRILIO.Extensions;

namespace Assistant.Mappers.OnlineOrders;

/// <summary>
/// Маппер готовых сущностей онлайн-заказов из Dto
/// </summary>
public static class OnlineOrderItemMapper
{
	/// <summary>
	/// Requires dto.Data, dto.Data.OutstandedTime and dto.Data.SubDepartments to be non-null, since
	/// each is dereferenced without a check; the department and the accepted, closed and assigned
	/// employees may be null and then stay null.
	/// </summary>
	public static OnlineOrderItemEntity Map(this Data.Dtos.Documents.Online.OnlineOrderItemRootDto dto)
	{
		DepartmentEntity department = dto.Data.Department?.Map();
		EmployeeEntity takenBy = dto.Data.AcceptedEmployee?.Map();
		EmployeeEntity closedBy = dto.Data.ClosedEmployee?.Map();
		long requestId = dto.Data.Id;
		int selectedSkuCount = dto.Data.SelectedSkuCount;
		int skuTotalCount = dto.Data.SkuTotalCount;
		DateTimeOffset createDateTime = dto.Data.DateOfCreation;
		DepartmentEntity subdivision = department;
		long documentId = dto.Data.DocId;
		string documentName = dto.Data.DocName;
		DateTimeOffset documentDate = dto.Data.DocDateOfCreation;
		DateTimeOffset? deliveryDate = dto.Data.DeliveryDate;
		string shopName = dto.Data.StoreName;
		long shopId = dto.Data.StoreId;
		// The list row reads PaidStatus, whereas the details overload reads PaymentStatus.
		OnlineOrderPaymentStatus paymentStatus = dto.Data.PaidStatus;
		OnlineOrderDocumentStatus status = dto.Data.Status;
		// A missing QuickActions list becomes an empty list, so the entity never receives null
		// here.
		var quickActions = dto.QuickActions ?? Enumerable.Empty<OnlineOrderRequestQuickActions>().ToList();
		bool isAot = dto.Data.IsAot;
		string description = dto.Data.Description;
		string commentText = dto.Data.Comments;
		DateTimeOffset? requestAcceptanceDate = dto.Data.DateOfAcception;
		DateTimeOffset? requestCompletionDate = dto.Data.DateOfClosing;
		EmployeeEntity assemblyEmployee = takenBy;
		EmployeeEntity closedByEmployee = closedBy;
		long marketId = dto.Data.MarketId;
		long? clientNumber = dto.Data.ClientNumber;
		// HasComment1C is a nullable flag, and it is passed as the comment1C argument rather than
		// as any comment text.
		bool? hasCommentFrom1C = dto.Data.HasComment1C;
		string deliveryType = dto.Data.DeliveryType;
		bool outstanded = dto.Data.Outstanded;
		TimeSpan outstandedCurrent = dto.Data.OutstandedTime.Current;
		TimeSpan outstandedMax = dto.Data.OutstandedTime.Max;
		var subDepartments = dto.Data.SubDepartments.Map();
		long deliveryTypeId = dto.Data.DeliveryTypeId;
		long? marketIdTo = dto.Data.DestinationMarketId;
		string shopRecipientCode = dto.Data.StoreRecipientName;
		EmployeeEntity? assigneeCvzEmployee = dto.Data.AssigneeCvzEmployee?.Map();
		
		// Sub-department ids, StatusCvz, OutstandedCvz and IsCvz are passed straight from dto.Data
		// without locals.
		return new OnlineOrderItemEntity(
			id: requestId,
			skuSelectedCount: selectedSkuCount,
			skuTotalCount: skuTotalCount,
			dateOfCreation: createDateTime,
			department: subdivision,
			docId: documentId,
			docName: documentName,
			docDateOfCreation: documentDate,
			deliveryDate: deliveryDate,
			storeName: shopName,
			storeId: shopId,
			paidStatus: paymentStatus,
			status: status,
			quickActionsList: quickActions,
			isAot: isAot,
			description: description,
			comment: commentText,
			dateOfAcception: requestAcceptanceDate,
			dateOfClosing: requestCompletionDate,
			acceptedPerson: assemblyEmployee,
			closedPerson: closedByEmployee,
			marketId: marketId,
			clientNumber: clientNumber,
			comment1C: hasCommentFrom1C,
			deliveryType: deliveryType,
			outstanded: outstanded,
			outstandedTimeCurrent: outstandedCurrent,
			outstandedTimeMax: outstandedMax,
			subDepartments: subDepartments,
			deliveryTypeId: deliveryTypeId,
			destinationMarketId: marketIdTo,
			storeRecipientName: shopRecipientCode,
			assigneeCvzEmployee: assigneeCvzEmployee,
			subDepartmentIds: dto.Data.SubDepartmentIds,
			statusCvz: dto.Data.StatusCvz,
			outstandedCvz: dto.Data.OutstandedCvz,
			isCvz: dto.Data.IsCvz);
	}
	
	/// <summary>
	/// Unlike the list row, this entity gets line, movement and provision fields and the mapped
	/// goods, but no delivery type id, sub-department ids or OutstandedCvz.
	/// </summary>
	public static OnlineOrderDetailsEntity Map(this Data.Dtos.Documents.Online.Details.OnlineOrderDetailsRootDto dto)
	{
		// Builds the department inline with the same four fields and the same null rule as
		// DepartmentsMapper.Map.
		DepartmentEntity department =
			dto.Data.Department != null
				? new DepartmentEntity(
					id: dto.Data.Department.Id,
					code: dto.Data.Department.Code,
					name: dto.Data.Department.Name,
					fullName: dto.Data.Department.FullName)
				: null;
		
		EmployeeEntity takenBy = dto.Data.AcceptedEmployee?.Map();
		EmployeeEntity closedBy = dto.Data.ClosedEmployee?.Map();
		string barcode = dto.Data.Barcode;
		string basis = dto.Data.Basis;
		long requestId = dto.Data.Id;
		DateTimeOffset createDateTime = dto.Data.DateOfCreation;
		DepartmentEntity subdivision = department;
		long documentId = dto.Data.DocId;
		string documentName = dto.Data.DocName;
		DateTimeOffset documentDate = dto.Data.DocDateOfCreation;
		DateTimeOffset? deliveryDate = dto.Data.DeliveryDate;
		string shopName = dto.Data.StoreName;
		long shopId = dto.Data.StoreId;
		OnlineOrderPaymentStatus paymentStatus = dto.Data.PaymentStatus;
		OnlineOrderDocumentStatus status = dto.Data.Status;
		OnlineOrderCvzStatus cvzStatus = dto.Data.StatusCvz;
		var quickActions = dto.QuickActions ?? Enumerable.Empty<OnlineOrderRequestQuickActions>().ToList();
		bool isAot = dto.Data.IsAot;
		string description = dto.Data.Description;
		long lineRequestId = dto.Data.RequestLineId;
		string commentText = dto.Data.Comments;
		string itemName = dto.Data.MovementName;
		string itemCode = dto.Data.MovementBarcode;
		string rackName = dto.Data.ProvisionName;
		DateTimeOffset? requestAcceptanceDate = dto.Data.DateOfAcception;
		DateTimeOffset? requestCompletionDate = dto.Data.DateOfClosing;
		EmployeeEntity assemblyEmployee = takenBy;
		EmployeeEntity closedByEmployee = closedBy;
		long marketId = dto.Data.MarketId;
		int selectedSkuCount = dto.Data.SelectedSkuCount;
		int skuTotalCount = dto.Data.SkuTotalCount;
		// Each item becomes an OnlineOrderGoodEntity through OnlineOrderGoodEntityMapper, which
		// builds a product for every line.
		var goods = dto.Data.Items.Map();
		long? clientNumber = dto.Data.ClientNumber;
		bool? hasCommentFrom1C = dto.Data.HasComment1C;
		string deliveryType = dto.Data.DeliveryType;
		bool outstanded = dto.Data.Outstanded;
		// As in the list overload, Data, OutstandedTime and SubDepartments are dereferenced
		// without checks.
		TimeSpan outstandedCurrent = dto.Data.OutstandedTime.Current;
		TimeSpan outstandedMax = dto.Data.OutstandedTime.Max;
		var subDepartments = dto.Data.SubDepartments.Map();
		bool isCvz = dto.Data.IsCvz;
		long? marketIdTo = dto.Data.DestinationMarketId;
		string shopRecipientCode = dto.Data.StoreRecipientName;
		EmployeeEntity? assigneeCvzEmployee = dto.Data.AssigneeCvzEmployee?.Map();
		
		return new OnlineOrderDetailsEntity(
			barcode: barcode,
			basis: basis,
			id: requestId,
			dateOfCreation: createDateTime,
			department: subdivision,
			docId: documentId,
			name: documentName,
			docDateOfCreation: documentDate,
			deliveryDate: deliveryDate,
			storeName: shopName,
			storeId: shopId,
			paymentStatus: paymentStatus,
			status: status,
			statusCvz: cvzStatus,
			quickActionsList: quickActions,
			isAot: isAot,
			description: description,
			requestLineId: lineRequestId,
			comment: commentText,
			movementName: itemName,
			movementBarcode: itemCode,
			provisionName: rackName,
			dateOfAcception: requestAcceptanceDate,
			dateOfClosing: requestCompletionDate,
			acceptedPerson: assemblyEmployee,
			closedPerson: closedByEmployee,
			marketId: marketId,
			skuSelectedCount: selectedSkuCount,
			skuTotalCount: skuTotalCount,
			items: goods,
			clientNumber: clientNumber,
			comment1C: hasCommentFrom1C,
			deliveryType: deliveryType,
			outstanded: outstanded,
			outstandedTimeCurrent: outstandedCurrent,
			outstandedTimeMax: outstandedMax,
			subDepartments: subDepartments,
			isCvz: isCvz,
			destinationMarketId: marketIdTo,
			storeRecipientName: shopRecipientCode,
			assigneeCvzEmployee: assigneeCvzEmployee);
	}

	/// <summary>
	/// Visits only goods whose VirtualStores IsNotEmpty reports as non-empty, and within them only
	/// stores with a positive quantity; each such store becomes one DTO. For example, a good with
	/// ProductId 5 and stores 7 (quantity 2) and 8 (quantity 0) yields a single DTO {GoodId 5,
	/// StoreSenderId 7, Quantity 2}. The result keeps item order, then store order.
	/// </summary>
	public static List<VStorePlacementGoodDto> MapToVStoresDto(this IOnlineOrderDetailsItem entity) =>
		entity.Items
			.Where(item => item.VirtualStores.IsNotEmpty())
			.SelectMany(
				good =>
					good.VirtualStores
						.Where(store => store.Quantity > 0)
						.Select(
							store =>
								new VStorePlacementGoodDto
								{
									GoodId = good.ProductId,
									StoreSenderId = store.Id,
									Quantity = store.Quantity
								}))
			.ToList();

	/// <summary>
	/// An empty sequence yields a new empty list; otherwise each cancel type maps to an entity with
	/// its id, name and short name, in input order.
	/// </summary>
	public static List<CancelTypeEntity> Map(this IEnumerable<Data.Dtos.Documents.Online.Details.CancelTypeDto> dtos)
	{
		if (dtos.IsEmpty())
		{
			return Enumerable.Empty<CancelTypeEntity>().ToList();
		}
		
		return dtos.Select(dto => dto.Map()).ToList();
	}
	
	private static CancelTypeEntity Map(this Data.Dtos.Documents.Online.Details.CancelTypeDto dto)
	{
		return new CancelTypeEntity(dto.Id, dto.Name, dto.ShortName);
	}

	/// <summary>
	/// Copies the sub-department fields one to one, including its parent id, level and deleted
	/// flag.
	/// </summary>
	private static SubDepartmentEntity Map(this Data.Dtos.Organization.Structure.SubDepartmentDto dto)
	{
		return new SubDepartmentEntity(
			id: dto.Id,
			parentId: dto.ParentId,
			departmentTypeId: dto.DepartmentTypeId,
			level: dto.Level,
			name: dto.Name,
			fullName: dto.FullName,
			code: dto.Code,
			isGood: dto.IsGood,
			isDeleted: dto.IsDeleted);
	}
	
	/// <summary>
	/// Calls Select directly, so a null list is not tolerated here, unlike the virtual store list
	/// mapping in the good mapper.
	/// </summary>
	private static List<SubDepartmentEntity> Map(this List<Data.Dtos.Organization.Structure.SubDepartmentDto> dtos)
	{
		return dtos.Select(dto => dto.Map()).ToList();
	}
}
