/*
 * Base page for a document details screen. Prepare copies the document id, item and type from the
 * navigation arguments, and SelectItemCommand opens product details for a tapped product row. Only
 * three product item view model types are recognised; any other tapped item is ignored. Products
 * are opened by vendor code, and a product flagged IsAut, a missing vendor code or any other
 * exception ends in an error dialog instead of navigation.
 */
using System;
using System.Threading.Tasks;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Enums.Catalog;
using Assistant.Exceptions;
using Assistant.NavigationArgs;
using Assistant.Resources;
using Assistant.ViewModel.Product.Details;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Abstract.Documents.Preview;

public abstract class DocumentsDetailsBaseViewModel<TEntityIn, TEntityOut, TActionType> :
    PageViewModel<DocumentDetailsNavigationArgs<TEntityIn, TActionType>, TEntityOut>
    where TEntityIn : IDocumentItemEntity<TActionType>
    where TEntityOut : class
    where TActionType : struct
{
    protected DocumentsDetailsBaseViewModel(IDialog dialog)
    {
        Dialog = dialog;
        SelectItemCommand = new SafeAsyncCommand<MvxItemViewModel>(SelectItemAsync);
    }

    public ISafeAsyncCommand<MvxItemViewModel> SelectItemCommand { get; }

    protected IDialog Dialog { get; }

    /// <summary>
    /// These three are set only in Prepare.
    /// </summary>
    protected TEntityIn DocumentItemEntity { get; set; }

    protected long DocumentId { get; set; }

    protected DocumentType DocumentType { get; set; }

    public override void Prepare(DocumentDetailsNavigationArgs<TEntityIn, TActionType> parameter)
    {
        DocumentId = parameter.DocumentId;
        DocumentItemEntity = parameter.DocumentItemEntity;
        DocumentType = parameter.DocumentType;
    }

    private Task SelectItemAsync(MvxItemViewModel itemViewModel)
    {
        // The first matching pattern wins; any other item type maps to null and the tap completes
        // without effect.
        IProductEntity productEntity = itemViewModel switch
        {
            ProductItemBaseViewModel<PurchasedProductEntity> purchasedProductEntity => purchasedProductEntity.Entity,
            ProductItemBaseViewModel<IProductEntity> productItemViewModel => productItemViewModel.Entity,
            ProductItemBaseViewModel<OnlineOrderGoodEntity> onlineOrderGoodEntity => onlineOrderGoodEntity.Entity,
            _ => null
        };

        if (productEntity == null)
            return Task.CompletedTask;

        return ProcessSelectItemAsync(productEntity);
    }

    private async Task ProcessSelectItemAsync(IProductEntity entity)
    {
        try
        {
            // Throwing routes products flagged IsAut into the dedicated catch below, which shows
            // its own warning text instead of the generic error.
            if (entity.IsAut)
                throw new ProductIsAutException(entity.ProductId);

            if (!string.IsNullOrEmpty(entity.VendorCode))
                await NavigationManager.NavigateAsync<ProductDetailsRootViewModel, string>(entity.VendorCode);
            else
            {
                // An empty or null vendor code is logged and reported with the generic error
                // dialog.
                RenrilioLogger.Error(GetType(), $"Product entity is null or product with id='{entity.ProductId}' has no vendor code");
                await Task.Delay(100);
                await Dialog.ShowAsync(Strings.ErrorTitle, Strings.UnknownExceptionErrorText, "Ок");
            }
        }
        catch (ProductIsAutException aEx)
        {
            aEx.Handle();
            await Task.Delay(100);
            await Dialog.ShowAsync(Strings.ErrorTitle, Strings.ProductIsAutWarningText, Strings.GotItTitle);
        }
        catch (Exception ex)
        {
            // Any other failure, including one from navigation, is handled here, so no exception
            // escapes to the command.
            ex.Handle();
            await Task.Delay(100);
            await Dialog.ShowAsync(Strings.ErrorTitle, Strings.UnknownExceptionErrorText, "Ок");
        }
    }
}
