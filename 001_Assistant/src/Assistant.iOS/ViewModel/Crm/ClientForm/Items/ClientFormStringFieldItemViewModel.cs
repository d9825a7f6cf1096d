/*
 * Text form field whose value is held in FieldTextValue. A subclass may supply a regular
 * expression that every new value must match. A value that fails the match is not stored, and the
 * change notification is raised again so the bound view falls back to the kept text. Accepted
 * changes call RaiseFieldUpdated, which subclasses override to derive typed values.
 */
using Assistant.ViewModel.Crm.ClientForm.Abstract.Items;
using RENRILIO.Messengers;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Assistant.Data.Entities.Crm.ClientForm.Fields;

namespace Assistant.ViewModel.Crm.ClientForm.Items
{
    public class ClientFormStringFieldItemViewModel : BaseClientFormFieldItemViewModel<ClientFormEditFieldEntity>
    {
        private string _fieldTextValue;
        public ClientFormStringFieldItemViewModel(IMessenger messenger, ClientFormEditFieldEntity entity, List<ClientFormEditConditionEntity> conditions, string fieldTextValue = null)
            : base(messenger, entity, conditions)
        {
            // Null or empty initial text is skipped, so the field stays null until something is
            // assigned.
            if (!string.IsNullOrEmpty(fieldTextValue))
            {
                FieldTextValue = fieldTextValue;
            }
        }

        public string FieldTextValue
        {
            get => _fieldTextValue;
            set
            {
                if (RegexExpression != null && !Regex.IsMatch(value, RegexExpression))
                {
                    RaisePropertyChanged(nameof(FieldTextValue));
                    return;
                }

                SetProperty(ref _fieldTextValue, value, RaiseFieldUpdated);
            }
        }

        /// <summary>
        /// Null by default, which turns the pattern check off.
        /// </summary>
        public virtual string RegexExpression { get; }

        public override object CurrentValue => FieldTextValue;

        protected override void ResetValue()
        {
            FieldTextValue = string.Empty;
        }
    }
}
