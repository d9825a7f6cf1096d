/*
 * Holds settable navigation data for a client form: customer, form, originating view model,
 * optional navigation mode and the starting tab.
 */
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.Data.Entities.Customers;
using Assistant.ViewModel.Crm.ClientForm;
using RENRILIO.ViewModel.Abstract;

namespace Assistant.EventArgs
{
    public class ClientFormEventArgs
    {
        /// <summary>
        /// InitialIndex is a plain int, so nothing enforces that it matches one of these tab
        /// constants.
        /// </summary>
        public const int InfoTabIndex = 0;
        public const int FormTabIndex = 1;
        public const int DocumentsTabIndex = 2;

        public int InitialIndex { get; set; }

        public CustomerBioEntity Customer { get; set; }

        public ClientFormEntity ClientForm { get; set; }

        public ClientFormNavigationMode? NavigationMode { get; set; }

        public IViewModel FromViewModel { get; set; }
    }
}
