/*
 * Turns an online order line DTO into an entity, and turns an edited line entity back into a
 * quantity-update DTO. Map first builds a ProductEntity from the nested good and its optional
 * online properties. It then wraps that product with the line's own fields and its virtual stores,
 * which the private Map overloads at the end convert. The list Map applies the same conversion to
 * each element. MapToUpdateQuantityDto goes the other way and, for tile goods only, derives piece
 * and pack counts from the line quantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Dtos.Assortment.Goods;
using Assistant.Data.Dtos.Documents.Online;
using Assistant.Data.Dtos.Documents.Online.Details;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Enums;
using Assistant.Extensions;
using RENRILIO.Extensions;

namespace Assistant.Mappers.OnlineOrders.Details;

public static class OnlineOrderGoodEntityMapper
{
	/// <summary>
	/// Requires dto.Good to be non-null, since it is dereferenced directly; OnlineProperties,
	/// BrandImage, File, Images and Properties may each be null, and every field read through them
	/// then comes out null.
	/// </summary>
	public static OnlineOrderGoodEntity Map(this OnlineOrderGoodDto dto)
	{
		long goodId = dto.Good.Id;
		GoodType type = dto.Good.GoodType;
		decimal? price = dto.Good.OnlineProperties?.Price;
		decimal? oldPrice = dto.Good.OnlineProperties?.OldPrice;
		string barCode = dto.Good.BarCode;
		string vendorCode = dto.Good.VendorCode;
		string name = dto.Good.Name;
		string image = dto.Good.OnlineProperties?.PreviewPicture;
		// The line's Rest feeds both the product's rest here and the line entity's rest further
		// down.
		decimal online = dto.Rest;
		UnitEntity unitEntity = dto.Good.MapToUnitEntity();
		bool doNotControlStock = dto.Good.DoNotControlRests;
		Badges badges = dto.Good.GetBadges(dto.IsAot);
		bool isEkd = dto.Good.IsEkd;
		bool isAutExclusive = dto.Good.IsAut;
		string brandImage = dto.Good.OnlineProperties?.BrandImage?.File?.Source;

		var images = dto.Good.OnlineProperties?.Images?
			.Select(i => i.Path)
			.ToList();
		
		var properties = dto.Good.OnlineProperties?.Properties?.DisplayProperties
			?.Map()
			.ToList();
		
		ProductEntity product =
			new ProductEntity(
				id: goodId,
				goodType: type,
				price: price,
				oldPrice: oldPrice,
				barCode: barCode,
				vendorCode: vendorCode,
				name: name,
				previewPicture: image,
				rest: online,
				unitEntity: unitEntity,
				doNotControlRests: doNotControlStock,
				productBadges: badges,
				isEkd: isEkd,
				isAut: isAutExclusive,
				brandImageUrl: brandImage,
				imagePaths: images,
				properties: properties,
				detailText: dto.Good.OnlineProperties?.DetailText);
		
		long requestLineId = dto.RequestLineId;
		string comments = dto.Comments;
		string comments1C = dto.Comments1C;
		bool isAot = dto.IsAot;
		string place = dto.Place;
		string provisionCancelType = dto.ProvisionCancelType;
		long provisionCancelTypeId = dto.ProvisionCancelTypeId;
		decimal restDateOfCreation = dto.RestDateOfCreation;
		decimal quantity = dto.Quantity;
		decimal acceptedQuantity = dto.AcceptedQuantity;
		decimal refusedQuantity = dto.RefusedQuantity;
		decimal rest = dto.Rest;
		string fDepartmentName = dto.FDepartmentName;
		string[] barcodes = dto.Barcodes;
		VirtualStoreReceiverEntity virtualStoreReceiver = dto.VirtualStoreReceiver?.Map();
		// VirtualStores is called without ?., but the private list Map below returns null itself
		// when the list is null.
		var virtualStores = dto.VirtualStores.Map();

		return new OnlineOrderGoodEntity(
			productEntity: product,
			requestLineId: requestLineId,
			comments: comments,
			comments1C: comments1C,
			isAot: isAot,
			place: place,
			provisionCancelType: provisionCancelType,
			provisionCancelTypeId: provisionCancelTypeId,
			restDateOfCreation: restDateOfCreation,
			quantity: quantity,
			acceptedQuantity: acceptedQuantity,
			refusedQuantity: refusedQuantity,
			rest: rest,
			fDepartmentName: fDepartmentName,
			barcodes: barcodes,
			virtualStoreReceiver: virtualStoreReceiver,
			virtualStores: virtualStores);
	}
	
	public static IList<OnlineOrderGoodEntity> Map(this IList<OnlineOrderGoodDto> dtos)
	{
		// Returns a new empty list when IsEmpty reports no elements; otherwise each DTO is mapped
		// in order.
		if (dtos.IsEmpty())
		{
			return Enumerable.Empty<OnlineOrderGoodEntity>().ToList();
		}
		
		return dtos.Select(dto => dto.Map()).ToList();
	}
	
	public static UpdateOnlineOrderGoodQuantityDto MapToUpdateQuantityDto(this OnlineOrderGoodEntity goodEntity)
	{
		bool isPlitka = goodEntity.UnitEntity.GoodFlag == Data.Enums.GoodFlag.Tile;
		// For tile goods, PlitkiOnes rounds Quantity / PackQuantity and PlitkiPacks truncates
		// Quantity / PackFactor toward zero. For example, Quantity 3.6, PackQuantity 0.36 and
		// PackFactor 1.44 give 10 pieces and 2 packs (2.5 cut to 2); other goods send 0 for both.
		// A null Comments becomes an empty string and a null Rest becomes 0.
		var dto = new UpdateOnlineOrderGoodQuantityDto
		{
			AcceptedQuantity = goodEntity.AcceptedQuantity,
			RefusedQuantity = goodEntity.RefusedQuantity,
			IsAot = goodEntity.IsAot,
			IsPlitka = isPlitka,
			PlitkiOnes = isPlitka
				? GetUnitsQuantityFromSquareMeters(goodEntity.Quantity, goodEntity.UnitEntity.PackQuantity)
				: default,
			PlitkiPacks = isPlitka ? (int)(goodEntity.Quantity / goodEntity.UnitEntity.PackFactor) : default,
			CprequestLineID = goodEntity.RequestLineId,
			ProvisionCancelTypeID = goodEntity.ProvisionCancelTypeId,
			Comments = goodEntity.Comments ?? string.Empty,
			Quantity = goodEntity.Quantity,
			Rest = goodEntity.Rest ?? decimal.Zero
		};

		return dto;
	}
	
	/// <summary>
	/// The second argument receives the entity's PackQuantity. The area first goes through the
	/// Round(8) extension, and the quotient is then rounded with Math.Round's default to-even rule
	/// before the cast to int, so 2.5 becomes 2 and 3.5 becomes 4.
	/// </summary>
	private static int GetUnitsQuantityFromSquareMeters(decimal squareMeters, decimal packFactor)
	{
		squareMeters = squareMeters.Round(8);
		return (int)Math.Round(squareMeters / packFactor);
	}
	
	private static List<VirtualStoreEntity> Map(this List<VirtualStoreDto> dto) =>
		dto?
		.Select(store => store.Map())
		.ToList();
	
	private static VirtualStoreEntity Map(this VirtualStoreDto dto) =>
		new VirtualStoreEntity(dto.Id, dto.Name, dto.Rest);
	
	private static VirtualStoreReceiverEntity Map(this VirtualStoreReceiverDto dto) =>
		new VirtualStoreReceiverEntity(dto.Id, dto.Name);
}
