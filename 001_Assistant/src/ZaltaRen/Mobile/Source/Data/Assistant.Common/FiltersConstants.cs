/*
 * Groups the names of the online order filters and the keys under which their selected values are
 * stored. Most values come from nameof, so each string equals its member's identifier.
 */
namespace Assistant.Common;

public static class FiltersConstants
{
    public static class OnlineOrders
    {
        /// <summary>
        /// Because of nameof, renaming any of these members also renames the stored string.
        /// </summary>
        public const string IsAotOnly = nameof(IsAotOnly);
        public const string HasRefusal = nameof(HasRefusal);
        public const string Cancelled = nameof(Cancelled);
        public const string Outstanded = nameof(Outstanded);
        public const string OutstandedCvz = nameof(OutstandedCvz);

        public static class FilterKeys
        {
            public const string Statuses = nameof(Statuses);
            public const string StatusesCvz = nameof(StatusesCvz);
            public const string PaymentStatuses = nameof(PaymentStatuses);
            public const string Departments = nameof(Departments);
            /// <summary>
            /// Unlike its siblings, this key's text differs from the member name, so renaming the
            /// member leaves the key unchanged.
            /// </summary>
            public const string SelectedDateType = "OnlineOrdersSelectedDateTime";
            public const string DateFrom = nameof(DateFrom);
            public const string DateTo = nameof(DateTo);
        }
    }
}
