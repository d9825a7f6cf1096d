/*
 * Builds the permission-dependent parts of the UI from the current user's permission flags: root
 * tabs, More-menu options, product detail sections, checkout capabilities and document context
 * actions. When the user context holds no flag value, each method falls back to a fixed, reduced
 * set instead of failing. AdditionalParameters carry the start type and a preselected online order
 * category into root-tab building. NavigateOnTabsAsync navigates all tabs concurrently and then
 * resets those parameters, so the parameters apply to one build-and-navigate cycle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Attributes;
using Assistant.Data.Application.CartCheckout;
using Assistant.Data.Application.OnlineOrder;
using Assistant.Data.Application.OptionTypes;
using Assistant.Data.Application.ProductDetails;
using Assistant.Data.Application.Tabs;
using Assistant.Data.Enums;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Entities.User;
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.ViewModel;
using Assistant.ViewModel.Cart;
using Assistant.ViewModel.Documents;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.More;
using Assistant.ViewModel.OnlineOrders;
using Assistant.ViewModel.Scan;
using RENRILIO.Extensions;

namespace Assistant.Factories.ApplicationElements
{
    public class ApplicationElementsFactory : IApplicationElementsFactory
    {
        private readonly IUserContext _userContext;

        public ApplicationElementsFactory(IUserContext userContext)
        {
            _userContext = userContext;
            // Created once and exposed without a setter; callers change its properties before
            // building tabs.
            AdditionalParameters = new ApplicationElementsFactoryParameters();
        }

        public ApplicationElementsFactoryParameters AdditionalParameters { get; }

        public OnlineOrderInfo GetOnlineOrderInfo()
        {
            return new OnlineOrderInfo(_userContext);
        }

        public IReadOnlyList<RootTabItem> GetRootTabElements()
        {
            var permissions = _userContext.GetCurrentUserPermissions();
            var result = new List<RootTabItem>();
            // Without a flag value the result is always three tabs at indexes 0, 1 and 2: basic
            // scan, TOTP and More.
            if (!permissions.UserAccessPermissions.HasValue)
            {
                result = new List<RootTabItem>
                {
                    new RootTabItem<ScanMode>(0, RootTab.Scan, typeof(ScanViewModel), ScanMode.Basic),
                    new RootTabItem(1, RootTab.Totp, typeof(TOtpViewModel)),
                    new RootTabItem<ApplicationStartType>(2, RootTab.More, typeof(MoreViewModel), AdditionalParameters.ApplicationStartType)
                };
                return result;
            }

            // Enum.GetValues returns the tabs sorted by numeric value, and that order becomes the
            // tab order. Tabs without the usage attribute are skipped, and only the first
            // attribute of each tab is considered.
            var rootTabs = (RootTab[])Enum.GetValues(typeof(RootTab));
            foreach (var rootTab in rootTabs)
            {
                var attributes = (UserAccessPermissionUsageAttribute[])rootTab.GetType()
                    .GetField(rootTab.ToString()).GetCustomAttributes(typeof(UserAccessPermissionUsageAttribute), false);
                if (attributes.IsEmpty())
                    continue;
                // HasFlag needs every bit of the requirement, so a tab that requires
                // ScannerHistoryReadwrite|DocumentRead appears only if both flags are granted.
                if (!permissions.UserAccessPermissions.Value.HasFlag(attributes[0].UserAccessPermissions))
                    continue;
                switch (attributes[0].UserAccessPermissions)
                {
                    // A tab whose requirement is exactly this combination is skipped even when
                    // granted; requirements that match no case add nothing either.
                    case UserAccessPermission.ScannerHistoryReadwrite | UserAccessPermission.DocumentRead:
                        continue;
                    case UserAccessPermission.ScannerHistoryReadwrite:
                        // Using result.Count as the index makes Insert append. For example, after
                        // scan at 0 and cart at 1, the documents tab gets index 2.
                        var scanWithHistoryItem = new RootTabItem<ScanMode>(result.Count, RootTab.Scan,
                            typeof(ScanViewModel), ScanMode.WithScanHistory);
                        Insert(result, scanWithHistoryItem);
                        break;
                    case UserAccessPermission.DocumentWrite:
                        var cartItem = new RootTabItem(result.Count, RootTab.Cart, typeof(CartViewModel));
                        Insert(result, cartItem);
                        break;
                    case UserAccessPermission.DocumentRead:
                        var tradeDocumentsItem = new RootTabItem(result.Count, RootTab.Documents, typeof(TradeDocumentsViewModel));
                        Insert(result, tradeDocumentsItem);
                        break;
                    case UserAccessPermission.OnlineOrderRead:
                        var predefinedOnlineOrderCategory = AdditionalParameters.PredefinedOnlineOrderCategory;
                        var onlineOrderCategoryItem =
                            new RootTabItem<OnlineOrderCategory?>(result.Count, RootTab.OnlineOrders, typeof(OnlineOrdersRootViewModel), predefinedOnlineOrderCategory);
                        Insert(result, onlineOrderCategoryItem);
                        break;
                }
            }

            // More is always appended last and carries the start type from AdditionalParameters.
            var moreItem = new RootTabItem<ApplicationStartType>(result.Count, RootTab.More, typeof(MoreViewModel), AdditionalParameters.ApplicationStartType);
            Insert(result, moreItem);

            return result;
        }

        public CartCheckOutInfo GetCartCheckOutInfo()
        {
            var canGetBuyerProfile = false;
            var permissions = _userContext.GetCurrentUserPermissions();
            if (!permissions.UserAccessPermissions.HasValue)
            {
                return new CartCheckOutInfo(canGetBuyerProfile);
            }

            // True only when BuyerProfileRead is granted; a missing flag value returned false
            // above.
            canGetBuyerProfile = permissions.UserAccessPermissions.Value.HasFlag(UserAccessPermission
                .BuyerProfileRead);
            return new CartCheckOutInfo(canGetBuyerProfile);
        }

        public ProductDetailsInfo GetProductDetailsInfo()
        {
            var canAddProductToDocument = false;
            var canAddProductToPriceTag = false;
            // Keys are display positions; LeftOver is added under key 2, the current Count, when
            // StockRead is granted.
            var productDetailsTypes = new Dictionary<int, string>
            {
                {0, ProductInfo.General.GetDescription()},
                {1, ProductInfo.Properties.GetDescription()}
            };
            var permissions = _userContext.GetCurrentUserPermissions();
            if (!permissions.UserAccessPermissions.HasValue)
            {
                return new ProductDetailsInfo(productDetailsTypes, canAddProductToDocument, canAddProductToPriceTag);
            }

            canAddProductToDocument =
                permissions.UserAccessPermissions.Value.HasFlag(UserAccessPermission.DocumentWrite);
            canAddProductToPriceTag =
                permissions.UserAccessPermissions.Value.HasFlag(UserAccessPermission.PriceLabelWrite);
            if (permissions.UserAccessPermissions.Value.HasFlag(UserAccessPermission.StockRead))
            {
                productDetailsTypes.Add(productDetailsTypes.Count, ProductInfo.LeftOver.GetDescription());
            }

            return new ProductDetailsInfo(productDetailsTypes, canAddProductToDocument, canAddProductToPriceTag);
        }

        public IReadOnlyList<OptionTypeItem> GetOptionTypesElements()
        {
            List<OptionTypeItem> optionTypes;
            var permissions = _userContext.GetCurrentUserPermissions();
            if (!permissions.UserAccessPermissions.HasValue)
            {
                // The no-permission menu starts with InfoBanner and has no TOtp entry.
                optionTypes = new List<OptionTypeItem>
                {
                    new OptionTypeItem(OptionType.InfoBanner),
                    new OptionTypeItem(OptionType.Profile),
                    new OptionTypeItem(OptionType.Market),
                    new SeparatorTypeItem(),
                    new OptionTypeItem(OptionType.Vacancies),
                    new OptionTypeItem(OptionType.AppManual),
                    new OptionTypeItem(OptionType.AppHelp),
                    new SeparatorTypeItem()
                };
            }
            else
            {
                optionTypes = new List<OptionTypeItem>
                {
                    new OptionTypeItem(OptionType.Profile),
                    new OptionTypeItem(OptionType.Market),
                    new SeparatorTypeItem(),
                    new OptionTypeItem(OptionType.TOtp, true),
                    new OptionTypeItem(OptionType.Vacancies),
                    new OptionTypeItem(OptionType.AppManual),
                    new OptionTypeItem(OptionType.AppHelp),
                    new SeparatorTypeItem()
                };

                // The optional entries are appended in a fixed order after the base list.
                // PriceLabelRead is checked twice, so its entries enclose CreatePriceTag: read
                // plus write gives PriceTagsList, CreatePriceTag, PreferredPriceTags, separator.
                // Write alone gives CreatePriceTag with no separator after it.
                if (permissions.UserAccessPermissions.Value.HasFlag(UserAccessPermission.BuyerProfileRead))
                {
                    optionTypes.Add(new OptionTypeItem(OptionType.BuyerProfile));
                    optionTypes.Add(new SeparatorTypeItem());
                }

                if (permissions.UserAccessPermissions.Value.HasFlag(UserAccessPermission.PriceLabelRead))
                {
                    optionTypes.Add(new OptionTypeItem(OptionType.PriceTagsList));
                }

                if (permissions.UserAccessPermissions.Value.HasFlag(UserAccessPermission.PriceLabelWrite))
                {
                    optionTypes.Add(new OptionTypeItem(OptionType.CreatePriceTag));
                }

                if (permissions.UserAccessPermissions.Value.HasFlag(UserAccessPermission.PriceLabelRead))
                {
                    optionTypes.Add(new OptionTypeItem(OptionType.PreferredPriceTags));
                    optionTypes.Add(new SeparatorTypeItem());
                }

                if (permissions.UserAccessPermissions.Value.HasFlag(UserAccessPermission.ServiceDocumentWrite))
                {
                    optionTypes.Add(new OptionTypeItem(OptionType.PreCalculateTransportDocument));
                }

                if (permissions.UserAccessPermissions.Value.HasFlag(UserAccessPermission.ServiceDocumentRead))
                {
                    optionTypes.Add(new OptionTypeItem(OptionType.TransportDocumentsList));
                }
            }

            return optionTypes;
        }

        public IReadOnlyList<ActionType> GetTradeDocumentsContextActions()
        {
            List<ActionType> contextActions;
            var permissions = _userContext.GetCurrentUserPermissions();
            // All six actions require DocumentWrite. Anything else, including a missing flag
            // value, falls through to preview and send link only.
            if (permissions.UserAccessPermissions.HasValue)
            {
                if (permissions.UserAccessPermissions.Value.HasFlag(UserAccessPermission.DocumentWrite))
                {
                    contextActions = new List<ActionType>
                    {
                        ActionType.PreviewDocument,
                        ActionType.SendDocumentLink,
                        ActionType.RollDocument,
                        ActionType.CreateNewDocumentFrom,
                        ActionType.EditDocument,
                        ActionType.MarkDocumentAsDeleted
                    };
                    return contextActions;
                }
            }

            contextActions = new List<ActionType>
            {
                ActionType.PreviewDocument,
                ActionType.SendDocumentLink
            };
            return contextActions;
        }

        public IReadOnlyList<ActionType> GetTransportDocumentsContextActions()
        {
            List<ActionType> contextActions;
            var permissions = _userContext.GetCurrentUserPermissions();
            // ServiceDocumentWrite adds roll and mark-as-deleted; otherwise only preview is
            // offered.
            if (permissions.UserAccessPermissions.HasValue)
            {
                if (permissions.UserAccessPermissions.Value.HasFlag(UserAccessPermission.ServiceDocumentWrite))
                {
                    contextActions = new List<ActionType>
                    {
                        ActionType.PreviewDocument,
                        ActionType.RollDocument,
                        ActionType.MarkDocumentAsDeleted
                    };
                    return contextActions;
                }
            }

            contextActions = new List<ActionType>
            {
                ActionType.PreviewDocument,
            };
            return contextActions;
        }

        public async Task NavigateOnTabsAsync(IReadOnlyList<RootTabItem> tabItems)
        {
            var navigationTasks = new List<Task>();
            // Every NavigateAsync call is started before awaiting, so the navigations run
            // concurrently. If any of them faults, WhenAll rethrows and the parameters are not
            // cleared.
            navigationTasks.AddRange(tabItems.Select(tab => tab.NavigateAsync()).ToList());
            await Task.WhenAll(navigationTasks);
            // Resets the start type to Regular and clears the category, so the next build does not
            // reuse them.
            AdditionalParameters.Clear();
        }

        private static void Insert(IList<RootTabItem> rootTabs, RootTabItem rootTabItem)
        {
            // The item's Index is the insertion position and must lie between 0 and Count or
            // List.Insert throws. The callers pass the current Count, so the item is appended.
            rootTabs.Insert(rootTabItem.Index, rootTabItem);
        }
    }
}
