/*
 * Central catalogue of the relative REST paths that the services hand to their RestClient, grouped
 * by API area in nested static classes. Fixed endpoints are fields, constants or getter
 * properties. Endpoints that need IDs, paging, a search term or a language are methods that
 * interpolate those values directly into the path or query string, so each method's output is
 * exactly the concatenation shown. Every paged path defaults to page 0 and 20 items when the
 * caller passes null.
 */
using Assistant.Common;
using Assistant.Data.Enums;
using Assistant.Extensions;
using RENRILIO.Extensions;

namespace Assistant.Services;

public static class RestResources
{
    #region Authorization

    public static class Authorization
    {
        public static readonly string AuthUrl = $"/api/system/users/tokens/auth";
        public static readonly string AuthRefreshUrl = $"/api/system/users/tokens/auth/refresh";
    }

    #endregion

    #region System

    public static class System
    {
        public static class Profiles
        {
            /// <summary>
            /// includeData=true is fixed in the path, so every profile request asks for its data.
            /// </summary>
            public static readonly string Profile = $"/api/system/profiles/current?includeData=true";
            public static readonly string Photo = $"/api/system/profiles/current/photo";
        }

        public class Verifications
        {
            public static string GetOtpSecretByEmployeeId(long employeeId)
            {
                return $"/api/system/verifications/totp/secret-employee/{employeeId}";
            }
        }

        public class Roles
        {
            public static string GetRolesByMarketId(long marketId)
            {
                return $"/api/system/roles/employees/current/markets/{marketId}";
            }
        }
    }

    #endregion

    #region Markets

    public static class Markets
    {
        /// <summary>
        /// The Language enum is interpolated by its member name as the Lang value, as in the other
        /// localized paths below.
        /// </summary>
        public static string Get(Language language)
        {
            return $"/api/organization/structure/markets?Lang={language}";
        }

        public static string GetAccordingToLocation(double longitude, double latitude, Language language)
        {
            // The query always carries withInvalidLocationIncluded=false, and the coordinates go
            // longitude first.
            return
                $"/api/organization/structure/markets?Longitude={longitude}&Latitude={latitude}&withInvalidLocationIncluded=false&Lang={language}";
        }

        public static string GetClosest(double longitude, double latitude, Language language)
        {
            // Same coordinate query as GetAccordingToLocation, but against the closest endpoint
            // and without the withInvalidLocationIncluded flag.
            return $"/api/organization/structure/markets/closest?Longitude={longitude}&Latitude={latitude}&Lang={language}";
        }
    }

    #endregion

    #region Assortments

    public static class Assortments
    {
        public static class Products
        {
            public static string GetBarcodesById(long productId)
            {
                return $"/api/assortment/goods/{productId}/barcodes";
            }

            public static string GetById(long productId, Language language)
            {
                return $"/api/assortment/goods/{productId}?Lang={language}";
            }

            public static string Leftover(string vendorCode, Language language)
            {
                // The vendor code goes into the path, not the query, so it becomes a path segment
                // exactly as given.
                return $"/api/assortment/goods/stocks/global/{vendorCode}?Lang={language}";
            }

            public static string Remainders(IEnumerable<long> productIds)
            {
                // Each ID becomes a repeated Ids pair, so IDs 5 and 7 give
                // /api/assortment/goods/remainders?Ids=5&Ids=7. An empty sequence leaves a URL
                // ending in a bare question mark.
                var urlPart = string.Join('&', productIds.Select(id => $"Ids={id}"));
                return $"/api/assortment/goods/remainders?{urlPart}";
            }

            public static string ReserveDetails(long productId, long marketId)
            {
                // The product is a path segment, while the market is a query value.
                return $"/api/assortment/goods/{productId}/reserve-details?marketId={marketId}";
            }
        }

        public static class ScanHistory
        {
            /// <summary>
            /// A null page or limit falls back to 0 or 20, so Get(lang, null, null) gives
            /// Page=0&amp;Limit=20 followed by the Lang name.
            /// </summary>
            public static string Get(Language language, int? page, int? limit) =>
                $"/api/assortment/goods/scan-history?Page={page ?? 0}&Limit={limit ?? 20}&Lang={language}";

            public static string DeleteById(long itemId) =>
                $"/api/assortment/goods/scan-history/{itemId}";

            public static readonly string DeleteAll = $"/api/assortment/goods/scan-history/all";
        }

        public static class Scans
        {
            public static string Scan(string productCode, bool writeToHistory, bool overrideHistory, Language language)
            {
                // The two flags are interpolated as True or False, the default bool text.
                return $"/api/assortment/goods/scan/{productCode}?writeToHistory={writeToHistory}&overrideHistory={overrideHistory}&Lang={language}";
            }
        }

        public static class PriceLabels
        {
            public static string Get(long companyId)
            {
                return $"/api/assortment/pricelabels/company?CompanyId={companyId}";
            }

            public static string SetPreferred => $"/api/assortment/pricelabels/preffered";
        }
    }

    #endregion

    #region Documents

    public static class Documents
    {
        public static class PriceLabels
        {
            public static string GetById(long documentId) => $"/api/documents/pricelabels/{documentId}";

            public static readonly string Create = $"/api/documents/pricelabels/create";
            public static readonly string ManageStatus = $"/api/documents/pricelabels/manage/status";
        }

        public static class Sales
        {
            public static string GetById(long documentId) => $"/api/documents/sales/{documentId}";

            /// <summary>
            /// Although they sit under Sales, these are named CreateInvoice and UpdateInvoice.
            /// SalesService posts to CreateInvoice and puts to UpdateInvoice.
            /// </summary>
            public static readonly string CreateInvoice = $"/api/documents/sales/create";
            public static readonly string UpdateInvoice = $"/api/documents/sales/update";
            public static readonly string ManageStatus = $"/api/documents/sales/manage/status";

            public static class Share
            {
                public static readonly string Send = $"/api/documents/sales/share/send";
            }
        }

        public class Orders
        {
            public static string GetById(long documentId) => $"/api/documents/orders/{documentId}";

            public static string MarketStores(long marketId) =>
                $"/api/documents/orders/structure/stores/markets/{marketId}";

            public static readonly string Create = $"/api/documents/orders/create";
            public static readonly string Send = $"/api/documents/orders/share/send";
            public static readonly string Update = $"/api/documents/orders/update";
            public static readonly string ManageStatus = $"/api/documents/orders/manage/status";
        }

        public class Invoices
        {
            public static string GetById(long documentId) => $"/api/documents/invoices/{documentId}";

            public static readonly string Create = $"/api/documents/invoices/create";
            public static readonly string Send = $"/api/documents/invoices/share/send";
            public static readonly string Update = $"/api/documents/invoices/update";
            public static readonly string ManageStatus = $"/api/documents/invoices/manage/status";
        }

        public static class Catalog
        {
            /// <summary>
            /// Same 0 and 20 fallbacks as ScanHistory.Get, but without a language.
            /// </summary>
            public static string Get(int? page, int? limit) =>
                $"/api/documents/catalog/filter?Page={page ?? 0}&Limit={limit ?? 20}";

            public static readonly string
                Search = $"/api/documents/catalog/search";

            public static class DeliveryDocuments
            {
                /// <summary>
                /// BasePath is used only by DocumentsFromAgentId. DocumentsFromPhone writes the
                /// same path out in full, so changing one does not change the other.
                /// </summary>
                private const string BasePath = $"/api/documents/catalog/delivery-docs";

                /// <summary>
                /// The query key is lower-case agentid, unlike the PascalCase keys used elsewhere.
                /// </summary>
                public static string DocumentsFromAgentId(long agentId) =>
                    $"{BasePath}?agentid={agentId}";

                public static string DocumentsFromPhone(string phone) =>
                    $"/api/documents/catalog/delivery-docs?phone={phone}";
            }
        }

        public static class Agents
        {
            public static string Search(int? page, int? limit, string searchString)
            {
                // Page and limit default to 0 and 20 before the optional search term is
                // considered.
                var baseUrl = $"/api/documents/agents/search?Page={page ?? 0}&Limit={limit ?? 20}";

                // When IsNotEmpty is false, the paging URL is returned as it is. Otherwise the
                // term is set as the Search query parameter through AddOrReplaceQueryParameter on
                // top of Page and Limit.
                if (searchString.IsNotEmpty())
                {
                    return baseUrl.AddOrReplaceQueryParameter("Search", searchString);
                }

                return baseUrl;
            }
        }

        public static class OnlineOrders
        {
            /// <summary>
            /// Categories and filters use v2 paths, while order retrieval and editing below use v1.
            /// </summary>
            public const string Categories = "/api/v2/online-orders/documents/categories";

            public const string Filters = "/api/v2/online-orders/documents/categories/filters";


            /// <summary>
            /// Paging here uses PageSize instead of Limit as the query key, with the same 0 and 20
            /// fallbacks.
            /// </summary>
            public static string Get(int? page, int? limit) =>
                $"/api/v1/online-orders/documents?Page={page ?? 0}&PageSize={limit ?? 20}";

            /// <summary>
            /// includeDetails defaults to true and is sent as True or False.
            /// </summary>
            public static string GetOrderFromBarcode(string barcode, bool includeDetails = true) =>
                $"/api/v1/online-orders/documents/barcode/{barcode}?includeDetails={includeDetails}";

            public static string GetOrder(long orderId, bool includeDetails = true) =>
                $"/api/v1/online-orders/documents/{orderId}?includeDetails={includeDetails}";

            public static string PatchOnlineOrderGoodQuantity(long orderId, long goodId) =>
                $"/api/v1/online-orders/documents/{orderId}/goods/{goodId}";

            /// <summary>
            /// A null employeeId is sent as the literal current; otherwise the number is used, so
            /// 42 gives employeeId=42.
            /// </summary>
            public static string GetAssignedEmployeesListUrlSegment(long? employeeId = null) =>
                $"/api/v1/online-orders/documents/request-metadata/assign-employee?employeeId={employeeId?.ToString() ?? "current"}";

            public static readonly string GetOrderCancelTypes =
                $"/api/v1/online-orders/documents/structure/provision-cancel-types";
        }

        public static class Services
        {
            /// <summary>
            /// The trailing question mark means any text appended next is read as the query string.
            /// GetDocumentById and Delivery.PreCost end the same way.
            /// </summary>
            public const string Get = "/api/v1/documents/services?";

            /// <summary>
            /// shouldRoll defaults to false and is sent as rollDocument=True or rollDocument=False.
            /// </summary>
            public static string Create(bool shouldRoll = false) =>
                $"/api/v1/documents/services?rollDocument={shouldRoll}";

            public static string GetDocumentById(long id) => $"/api/v1/documents/services/{id}?";

            public static string GetWdc(long id, int deliveryType) =>
                $"/api/v1/documents/services/{id}/wdc?DeliveryTypeId={deliveryType}";

            /// <summary>
            /// This overload has no document ID and uses the literal segment nonexists in its
            /// place.
            /// </summary>
            public static string GetWdc(int deliveryType) =>
                $"/api/v1/documents/services/nonexists/wdc?DeliveryTypeId={deliveryType}";

            public static class Delivery
            {
                public const string PreCost = "/api/v1/documents/services/delivery/pre-cost?";

                /// <summary>
                /// The typed city text is sent as the str value. GetStreets sends the street text
                /// the same way, together with the settlement ID.
                /// </summary>
                public static string GetCities(string city) =>
                    $"/api/v1/documents/services/delivery/address/settlements?str={city}";

                public static string GetStreets(string cityId, string street) =>
                    $"/api/v1/documents/services/delivery/address/streets?settlementId={cityId}&str={street}";

                /// <summary>
                /// marketId is nullable. A null value interpolates as an empty string, which leaves
                /// an empty path segment between market and intervals.
                /// </summary>
                public static string GetMarketIntervals(long? marketId) =>
                    $"/api/v1/documents/services/delivery/market/{marketId}/intervals";
            }

            public static class Share
            {
                public const string Send = $"/api/v1/documents/services/share/send";
            }

            public const string ServiceDocumentsMetadata = "/api/v1/documents/services/metadata/edit";
        }
    }

    #endregion

    #region PushNotifications
    public static class PushNotifications
    {
        /// <summary>
        /// Built by concatenation with the device ID last, so Delete("abc") gives
        /// /api/v1/system/notifications/pushes/devices/tokens/abc.
        /// </summary>
        public static string Delete(string deviceId)
        {
            return $@"/api/v1/system/notifications/pushes/devices/tokens/" + deviceId;
        }

        public static string Register(string deviceId)
        {
            // Here the device ID sits before tokens, so Register("abc") gives a path ending in
            // /devices/abc/tokens, while Delete puts it after tokens.
            return $@"/api/v1/system/notifications/pushes/devices/" + deviceId + "/tokens";
        }

        public static string GetNotificationsSettings => $@"/api/v1/system/notifications/metadata/settings";
        public static string UpdateNotificationsSettings => $@"/api/v1/system/notifications/settings/employee/current";
    }

    #endregion

    #region Crm

    public static class Crm
    {
        public static class ClientForm
        {
            /// <summary>
            /// The CRM paths start with /eapi instead of /api.
            /// </summary>
            public static string GetClientForm => $"/eapi/assistans/getClientForm";
            public static string GetClientFormFields => $"/eapi/assistans/getClientFormFields";
            public static string EditClientForm => $"/eapi/assistans/editClientForm";
            public static string GetClientFormLocations => $"/eapi/assistans/getLocations";
            public static string GetClientFormCompany => $"/eapi/assistans/getCompany";
        }
    }

    #endregion

    #region Portal

    public static class Portal
    {
        public static class Password
        {
            /// <summary>
            /// Password endpoints live under /api/portal, not under the /api/system tree used for
            /// authorization above.
            /// </summary>
            public static string ChangePassword => $"/api/portal/system/common/tokens/auth/password/change";
            public static string RequestPasswordReset => $"/api/portal/system/common/tokens/auth/password/reset/request";
            public static string ConfirmPasswordReset => $"/api/portal/system/common/tokens/auth/password/reset/confirm";
        }
    }

    #endregion

    #region Customers

    public static class Customers
    {
        /// <summary>
        /// The card number and phone are path segments, inserted as given.
        /// </summary>
        public static string CustomerFromCymelor(string cymelorNumber) =>
            $"/api/v1/customers/benefit-card/{cymelorNumber}";

        public static string CustomerFromPhone(string phone) =>
            $"/api/v1/customers/phone/{phone}";
    }

    #endregion

    public static class Scanner
    {
        /// <summary>
        /// A v2 scanner path that carries no code in the URL, unlike Assortments.Scans.Scan, which
        /// puts the code in the path.
        /// </summary>
        public const string Scan = "/api/v2/scanner/scan";
    }
}
