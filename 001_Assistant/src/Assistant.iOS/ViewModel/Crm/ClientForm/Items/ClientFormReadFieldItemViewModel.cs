/*
 * Read-only entry that displays a stored field value. It is always visible, carries no conditions,
 * and resetting it does nothing. Boolean fields show the localized yes title when the stored text
 * is "1" and the no title otherwise. Every other type shows the stored text as is.
 */
using Assistant.Data.Enums.ClientForm;
using RENRILIO.Messengers;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.ViewModel.Crm.ClientForm.Abstract.Items;
using Assistant.Resources;
using System;

namespace Assistant.ViewModel.Crm.ClientForm.Items
{
    public class ClientFormReadFieldItemViewModel : BaseClientFormFieldItemViewModel<ClientFormFieldEntity>
    {
        public ClientFormReadFieldItemViewModel(IMessenger messenger, ClientFormFieldEntity entity)
            : base(messenger, entity, [])
        {

        }

        public override bool IsVisible => true;

        public string Value
        {
            get
            {
                if (Entity.Type == ClientFormFieldType.Boolean)
                {
                    return string.Equals(Entity.Value, "1", StringComparison.InvariantCultureIgnoreCase) ? Strings.YesTitle : Strings.NoTitle;
                }
                else
                {
                    return Entity.Value;
                }
            }
        }

        public override object CurrentValue => Value;

        /// <summary>
        /// Nothing to reset, since this field is never edited.
        /// </summary>
        protected override void ResetValue()
        {
        }
    }
}
