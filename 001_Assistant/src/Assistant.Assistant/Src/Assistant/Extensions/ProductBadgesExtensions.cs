/*
 * Builds product badge flags from a product DTO or a remainders entity, and turns a flag set into
 * badge view models.
 */
using Assistant.Data.Dtos.Assortment.Goods.Product;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Enums;
using Assistant.Resources;
using Assistant.ViewModel;
using RENRILIO.Localization.Facades;

namespace Assistant.Extensions;

public static class ProductBadgesExtensions
{
    /// <summary>
    /// The iterator is lazy, so every enumeration creates new view models. Badges appear in the
    /// order Enum.GetValues returns them, not in the order they were set.
    /// </summary>
    public static IEnumerable<BadgeItemViewModel> AsEnumerable(this Badges productBadges, ILocalizationFacade localizationFacade)
    {
        foreach (var badge in Enum.GetValues<Badges>())
        {
            if(badge is Badges.None) continue;

            if(productBadges.HasFlag(badge))
                yield return new BadgeItemViewModel(badge, localizationFacade, canHaveImage: true);
        }
    }
    


    /// <summary>
    /// Aot is only ever set through the isAot argument. The DTO itself contributes ERecovery and
    /// Vtm.
    /// </summary>
    public static Badges GetBadges(this ProductDto productDto, bool isAot = false)
    {
        var badges = Badges.None;

        if (productDto.IsERestoration)
            badges |= Badges.ERecovery;

        if (productDto.IsImportVtm)
            badges |= Badges.Vtm;

        if (isAot)
            badges |= Badges.Aot;

        return badges;
    }
    
    /// <summary>
    /// A null entity yields None instead of throwing. This overload never sets Aot.
    /// </summary>
    public static Badges GetBadges(this ProductRemaindersEntity productRemaindersEntity)
    {
        var badges = Badges.None;

        if (productRemaindersEntity is null)
            return badges;

        if (productRemaindersEntity.IsERestoration)
            badges |= Badges.ERecovery;

        if (productRemaindersEntity.IsImportVtm)
            badges |= Badges.Vtm;
        

        return badges;
    }
}
