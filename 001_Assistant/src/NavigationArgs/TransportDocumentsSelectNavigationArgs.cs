/*
 * Navigation parameter for selecting transport documents. It holds a required phone plus an
 * optional agent id, already selected documents and a reload flag, all stored exactly as given,
 * with no phone normalization.
 */
using System.Collections.Generic;
using Assistant.ViewModel.TransportDocuments;
using Assistant.ViewModel.TransportDocuments.Creating.Items;

namespace Assistant.NavigationArgs
{
    public class TransportDocumentsSelectNavigationArgs
    {
        public TransportDocumentsSelectNavigationArgs(string phone, long? agentId = null, IList<TransportDocumentsSelectableItemViewModel> selectedDocuments = null, bool? disableReload = null)
        {
            Phone = phone;
            AgentId = agentId;
            SelectedDocuments = selectedDocuments;
            // DisableReload is nullable, so an omitted value stays null rather than becoming
            // false.
            DisableReload = disableReload;
        }

        public string Phone { get; }
        public long? AgentId { get; }
        public IList<TransportDocumentsSelectableItemViewModel> SelectedDocuments { get; }
        public bool? DisableReload { get; }
    }
}
