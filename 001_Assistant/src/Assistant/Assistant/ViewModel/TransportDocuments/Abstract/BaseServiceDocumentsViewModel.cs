/*
 * Base view model for service documents that holds a metadata tree of categories, sections and
 * properties, turns calculation-scoped values into request parameters, and writes cost, discount
 * and discounted total back into that tree. The constructor routes section, WDC and customer
 * update messages to virtual hooks that derived classes override, and registers each subscription
 * in Disposables. Derived classes supply GetPreCalculatedDataAsync, which the command wraps, and
 * can call the debounced variant to run it after a pause. MetaData must be assigned before
 * UpdateTotalCost, GetDiscount or the parameter builders run.
 */
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums.Services;
using Assistant.Extensions;
using Assistant.Messages.Services;
using Assistant.Resources;
using Assistant.ViewModel.Abstract.Documents.Preview;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using DateTimeOffsetRange = Assistant.Data.DateTimeOffsetRange;

namespace Assistant.ViewModel.TransportDocuments.Abstract
{
    public abstract class
        BaseServiceDocumentsViewModel<TEntityIn, TEntityOut> : DocumentsDetailsBaseViewModel<TEntityIn, TEntityOut,
        ActionType> where TEntityIn : DocumentItemEntity<ActionType> where TEntityOut : class
    {
        /// <summary>
        /// Milliseconds waited by GetPrecalculatedDataWithDebounce before running the command.
        /// </summary>
        private const int DebounceDelay = 500;

        private string _discountStringPresentation;

        private string _priceNdsStringPresentation;

        private bool _hasDiscount;

        protected BaseServiceDocumentsViewModel(IDialog dialog) : base(dialog)
        {
            // The lambdas drop the message payload; only the WDC hook receives it.
            Messenger.Subscribe<ServiceDocumentsSectionInfoUpdatedMessage>(_ => OnSectionPropertyUpdated())
                .DisposeWith(Disposables);

            Messenger.Subscribe<ServiceDocumentsWdcUpdatedMessage>(OnWdcUpdated)
                .DisposeWith(Disposables);

            Messenger.Subscribe<ServiceDocumentsCustomerUpdatedMessage>(_ => UpdateCustomerAction())
                .DisposeWith(Disposables);

            GetPreCalculatedDataCommand = new SafeAsyncCommand(GetPreCalculatedDataAsync);
        }

        protected IImmutableList<CategoryEntity> MetaData { get; set; }
        public ISafeAsyncCommand GetPreCalculatedDataCommand { get; }

        public string PriceNdsStringPresentation
        {
            get => _priceNdsStringPresentation;
            set => SetProperty(ref _priceNdsStringPresentation, value);
        }

        public bool HasDiscount
        {
            get => _hasDiscount;
            set => SetProperty(ref _hasDiscount, value);
        }

        public string DiscountStringPresentation
        {
            get => _discountStringPresentation;
            set => SetProperty(ref _discountStringPresentation, value);
        }

        protected virtual Task GetPreCalculatedDataAsync()
            => Task.CompletedTask;

        protected Task GetPrecalculatedDataWithDebounce()
            => Task.Delay(DebounceDelay).ContinueWith(_ => GetPreCalculatedDataCommand?.Execute(null));

        protected virtual void OnSectionPropertyUpdated()
        {
        }

        protected virtual void OnWdcUpdated(ServiceDocumentsWdcUpdatedMessage obj)
        {
        }

        protected virtual void UpdateCustomerAction()
        {
        }

        protected virtual bool IsAllGoodsNull()
        {
            return false;
        }

        /// <summary>
        /// totalCost must have a value, because the casts to double below need one.
        /// </summary>
        protected void UpdateTotalCost(decimal? totalCost)
        {
            MetaData.UpdateProperty(totalCost, "Cost");

            // GetDiscount also writes the percentage into the "Discount" property as text such as
            // "10%".
            var discountPercent = GetDiscount();
            // Example: cost 1000 with a 10 percent discount gives an amount of 100 and a TotalSum
            // of 900.
            var discountAmount = (double)totalCost * (discountPercent / 100);
            var totalCostWithDiscount = (double)totalCost - discountAmount;

            MetaData.UpdateProperty(totalCostWithDiscount, "TotalSum");

            if (IsAllGoodsNull())
            {
                PriceNdsStringPresentation = $"- {Strings.CurrencyUahText}";
            }
            else
            {
                PriceNdsStringPresentation = $"{totalCostWithDiscount.ToPriceFormattedString()} {Strings.CurrencyUahText}";
            }

            // Both checks must hold, so a zero cost hides the discount even when a percentage is
            // selected.
            HasDiscount = discountPercent > 0 && discountAmount > 0;

            DiscountStringPresentation = $"{discountAmount.ToPriceFormattedString()} {Strings.CurrencyUahText}";
        }

        protected virtual List<KeyValuePair<string, object>> GetParameters()
        {
            // A section counts if it is visible and not expandable, or if it is expanded whatever
            // its visibility. Both the section and the property must carry the Calc scope, and the
            // property must be visible with a non-blank value. Keys are the property names.
            return MetaData
                .SelectMany(category => category.Sections)
                .Where(section => section is { IsVisible: true, Expandable: false } || section.IsExpanded)
                .Where(section => section.Scopes.Contains(ServicesScope.Calc))
                .SelectMany(section => section.Properties
                    .Where(property => property.Scopes.Contains(ServicesScope.Calc)))
                .Where(property => property is { IsVisible: true } && property.Value != null &&
                                   !string.IsNullOrWhiteSpace(property.Value.ToString()))
                .Select(property => new KeyValuePair<string, object>(property.Name, property.Value)).ToList();
        }

        protected void AddTimeParameters(List<KeyValuePair<string, object>> parameters)
        {
            SectionPropertyEntity timeProperty = MetaData.GetProperty("Time", ServicesScope.Calc);
            // Only the clock times of the range are sent, in 24-hour form such as "14:30:00"; the
            // date parts are dropped.
            if (timeProperty?.Value is DateTimeOffsetRange time && timeProperty?.IsVisible is true)
            {
                parameters.Add(new KeyValuePair<string, object>("deliveryTimeFrom", time.From.ToString("HH:mm:ss")));
                parameters.Add(new KeyValuePair<string, object>("deliveryTimeTo", time.To.ToString("HH:mm:ss")));
            }
        }

        protected virtual void AddNameParametersToParametersWithId(List<KeyValuePair<string, object>> parameters)
        {
            // Unlike GetParameters, this ignores section and property visibility and expansion. It
            // looks only at properties whose name contains "Id" and that have candidate values.
            foreach (var property in MetaData
                         .SelectMany(category => category.Sections)
                         .Where(section => section.Scopes.Contains(ServicesScope.Calc))
                         .SelectMany(section => section.Properties
                             .Where(property => property.Scopes.Contains(ServicesScope.Calc)))
                         .Where(property =>
                             property.Value != null && !string.IsNullOrWhiteSpace(property.Value.ToString()) &&
                             property.Name.Contains("Id") && property.Values.IsNotEmpty()))
            {
                // Finds the candidate whose Id matches the stored value; if none matches, nothing
                // is added.
                var value = property.Values.FirstOrDefault(x => x.Id == property.Value);
                if (value != null)
                {
                    // For example, "servicePaymentTypeId" yields the key "servicePaymentTypeName"
                    // with the display name of the chosen value.
                    parameters.Add(new KeyValuePair<string, object>(property.Name.Replace("Id", "Name"), value.Name));
                }
            }
        }

        protected double GetDiscount()
        {
            // The selected payment type supplies the percentage; with no selection the discount is
            // 0.
            var selectedValue = MetaData
                .GetProperty("servicePaymentTypeId", ServicesScope.Calc)
                .GetSelectedValueFromPropertyValues();

            MetaData.UpdateProperty($"{selectedValue?.Discount ?? 0}%", "Discount");

            return selectedValue?.Discount ?? 0;
        }
    }
}
