/*
 * Base class for client-form child views; it reads the active page index through a function that
 * the parent supplies at construction.
 */
using System;
using Assistant.Data.Entities.Crm.Abstract;
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.EventArgs;
using Assistant.ViewModel.Abstract;

namespace Assistant.ViewModel.Crm.ClientForm.Abstract
{
    public abstract class ClientFormChildViewModel : ChildViewModel<ClientFormEventArgs>
    {
        private readonly Func<int> _getActiveFormPageIndexFunction;

        protected ClientFormChildViewModel(Func<int> getActivePageIndexFunc)
        {
            _getActiveFormPageIndexFunction = getActivePageIndexFunc;
        }

        /// <summary>
        /// The function is called on every read, and the value is 0 when no function was supplied.
        /// </summary>
        protected int ActivePage => _getActiveFormPageIndexFunction?.Invoke() ?? 0;
    }
}
