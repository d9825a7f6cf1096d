/*
 * Source of app UI elements: additional parameters, online order, cart checkout and product
 * details info, root tabs, option types, and context actions for trade and transport documents,
 * all lists read-only; it can also navigate over a given list of root tabs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Application.CartCheckout;
using Assistant.Data.Application.OnlineOrder;
using Assistant.Data.Application.OptionTypes;
using Assistant.Data.Application.ProductDetails;
using Assistant.Data.Application.Tabs;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Factories.ApplicationElements
{
    public interface IApplicationElementsFactory
    {
        ApplicationElementsFactoryParameters AdditionalParameters { get; }

        OnlineOrderInfo GetOnlineOrderInfo();

        IReadOnlyList<RootTabItem> GetRootTabElements();

        CartCheckOutInfo GetCartCheckOutInfo();

        ProductDetailsInfo GetProductDetailsInfo();

        IReadOnlyList<OptionTypeItem> GetOptionTypesElements();

        IReadOnlyList<ActionType> GetTradeDocumentsContextActions();

        IReadOnlyList<ActionType> GetTransportDocumentsContextActions();

        Task NavigateOnTabsAsync(IReadOnlyList<RootTabItem> tabItems);
    }
}
