/*
 * Carries a customer record, settable after construction, for deep-link handling.
 */
using Assistant.Data.Entities.Customers;

namespace Assistant.EventArgs.DeepLinks
{
    public class DeepLinksCustomArgs
    {
        public CustomerBioEntity Customer { get; set; }
    }
}
