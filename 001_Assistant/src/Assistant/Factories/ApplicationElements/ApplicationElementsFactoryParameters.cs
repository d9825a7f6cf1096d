/*
 * Holds the mutable start type and optional online order category that the factory reads when
 * building root tabs; Clear restores Regular and no category.
 */
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums;

namespace Assistant.Factories.ApplicationElements
{
    public class ApplicationElementsFactoryParameters
    {
        public OnlineOrderCategory? PredefinedOnlineOrderCategory { get; set; }
        public ApplicationStartType ApplicationStartType { get; set; }

        public void Clear()
        {
            ApplicationStartType = ApplicationStartType.Regular;
            PredefinedOnlineOrderCategory = null;
        }
    }
}
