/*
 * Product row of an online order's details. It wraps the good entity and exposes its statuses,
 * quantity texts, virtual-store checks and two commands. One command starts gathering the product;
 * the other opens its 1C comment. The accepted quantity is mirrored into the entity, so an edit
 * here changes the entity that the rest of the screen reads.
 */
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Entities.Documents.Online.Details;
using System;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Extensions;
using RENRILIO.Extensions;
using Assistant.Data.Enums;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class OnlineDocumentDetailsProductItemViewModel : ProductItemBaseViewModel<OnlineOrderGoodEntity>
    {
        private decimal _acceptedQuantity;

        public OnlineDocumentDetailsProductItemViewModel(ILocalizationFacade localizationFacade, OnlineOrderGoodEntity entity, OnlineOrderDocumentStatus status, Func<Task> gatherFunction,
            Func<string, Task> openCommentFunction, bool isGatheringAvailable) : base(localizationFacade, entity)
        {
            Status = status;
            AcceptedQuantity = entity.AcceptedQuantity;
            IsGatheringAvailable = isGatheringAvailable;

            // Can run only when gathering was allowed at construction. IsGatheringAvailable never
            // changes afterwards.
            StartGatheringGoodCommand = new SafeAsyncCommand(gatherFunction, () => IsGatheringAvailable);
            // Enabled only while the entity has a 1C comment; the delegate receives that comment
            // text.
            ShowComment1CCommand = new SafeAsyncCommand(() => openCommentFunction(entity.Comments1C), () => HasComment1C);

            // A 1C badge is added to the inherited ProductBadges only when a comment is present at
            // construction.
            if (entity.Comments1C.NotNullNorEmpty())
            {
                ProductBadges.Add(new BadgeItemViewModel(Badges.Comment1C, localizationFacade));
            }
        }

        public SafeAsyncCommand ShowComment1CCommand { get; }

        public ISafeAsyncCommand StartGatheringGoodCommand { get; }

        public OnlineOrderDocumentStatus Status { get; }

        public OnlineOrderProductItemStatus ProductStatus => Entity.ProductStatus;

        public bool HasComment1C => Entity.Comments1C.NotNullNorEmpty();

        public string RestDateOfCreation => $"{Strings.OnlineOrdersLeftover} {Entity.RestDateOfCreation.AsDisplayValueWithTruncateIfInteger(Entity.UnitEntity.IsInteger)}";

        /// <summary>
        /// Changes flow back into Entity.AcceptedQuantity.
        /// </summary>
        public decimal AcceptedQuantity
        {
            get => _acceptedQuantity;
            private set
            {
                // SetProperty reports a change only when the value differs. The field starts at
                // zero, so an entity whose accepted quantity is zero causes no write-back at
                // construction.
                if (SetProperty(ref _acceptedQuantity, value))
                {
                    Entity.AcceptedQuantity = _acceptedQuantity;
                    // Many computed texts read the accepted quantity, so every binding is
                    // refreshed.
                    RaiseAllPropertiesChanged();
                }
            }
        }

        public bool IsVStoresPresent => Entity.VirtualStores.IsNotEmpty();

        /// <summary>
        /// True when something is accepted and it exceeds the total already spread over virtual
        /// stores. For example, 5 accepted against stores holding 2 and 1 (sum 3) gives true. The
        /// decimal is cast to double to compare with the store quantities.
        /// </summary>
        public bool IsPartiallyFilledVStoresPresent =>
            Entity.AcceptedQuantity != decimal.Zero && (double)Entity.AcceptedQuantity > Entity.VirtualStores.Select(store => store.Quantity).Sum();

        public string ProcessedQuantity
        {
            get
            {
                // With refusals the text is "accepted(refused)/", e.g. 3 accepted and 1 refused
                // gives "3(1)/". Without refusals it is just "3/". Values are truncated to
                // integers when the unit is integer.
                var processedQuantity = Entity.RefusedQuantity > decimal.Zero ? $"{AcceptedQuantity.AsDisplayValueWithTruncateIfInteger(Entity.UnitEntity.IsInteger)}({Entity.RefusedQuantity.AsDisplayValueWithTruncateIfInteger(Entity.UnitEntity.IsInteger)})/" : $"{Entity.AcceptedQuantity.AsDisplayValueWithTruncateIfInteger(Entity.UnitEntity.IsInteger)}/";
                // The ordered quantity and the product unit's name are joined with "/" and passed
                // to WrapWithSeparator with '%'.
                var sum = $"{Entity.Quantity.AsDisplayValueWithTruncateIfInteger(Entity.UnitEntity.IsInteger)}/{Entity.Product.UnitEntity.Name}".WrapWithSeparator('%');
                var result = processedQuantity + sum;
                return result;
            }
        }

        /// <summary>
        /// The gathering button text is the description of the product's status.
        /// </summary>
        public string CollectButtonTitle => ProductStatus.GetDescription();

        public bool IsGatheringAvailable { get; }
    }
}
