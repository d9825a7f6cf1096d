/*
 * Chooses the list icon for an online order from its category, and several categories share one
 * icon.
 */
using System;
using Assistant.Data.Enums.OnlineDocuments;
using RENRILIO.Converters;

namespace Assistant.Droid.Converters
{
    public class OnlineOrderCategoryToDrawableIdConverter
        : GenericConverter<OnlineOrderCategory, int>
    {
        public OnlineOrderCategoryToDrawableIdConverter()
            : base(Convert)
        {
        }

        private static int Convert(OnlineOrderCategory type)
        {
            // EditOrder, ReservedOrder and PartiallyProcessedOrder share the approved icon, and
            // DeviceReservation shares the created icon with CreatedOrder. The three fulfilled
            // categories share one icon and the two partially fulfilled ones share another, while
            // RejectedOrder and ManuallyRejectedOrder each get their own. Any other value throws
            // ArgumentOutOfRangeException.
            return type switch
            {
                OnlineOrderCategory.NewOrder => Resource.Drawable.ic_new_order_list,
                OnlineOrderCategory.EditOrder or OnlineOrderCategory.ReservedOrder or OnlineOrderCategory.PartiallyProcessedOrder => Resource.Drawable.ic_approved_order,
                OnlineOrderCategory.DeviceReservation or OnlineOrderCategory.CreatedOrder => Resource.Drawable.ic_created_order,
                OnlineOrderCategory.FulfilledByPos or OnlineOrderCategory.FulfilledByRetailStore or OnlineOrderCategory.FulfilledByWechat => Resource.Drawable.ic_fulfilled_order,
                OnlineOrderCategory.PartiallyFulfilledByPos or OnlineOrderCategory.PartiallyFulfilledByWechat => Resource.Drawable.ic_partially_fulfilled_order,
                OnlineOrderCategory.RejectedOrder => Resource.Drawable.ic_cancelled_order_list,
                OnlineOrderCategory.ManuallyRejectedOrder => Resource.Drawable.ic_rejected_order_list,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null),
            };
        }
    }
}
