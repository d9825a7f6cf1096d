/*
 * Numeric form field layered on the text field: the base class keeps the typed text, and each
 * accepted edit is parsed into a double in the current UI culture. CurrentValue reports that
 * double.
 */
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Extensions;
using System.Globalization;
using RENRILIO.Messengers;

namespace Assistant.ViewModel.Crm.ClientForm.Items
{
    public class ClientFormDoubleFieldItemViewModel : ClientFormStringFieldItemViewModel
    {
        private double _fieldDoubleValue;

        public ClientFormDoubleFieldItemViewModel(IMessenger messenger, ClientFormEditFieldEntity entity, List<ClientFormEditConditionEntity> conditions, double? fieldDoubleValue = null)
            : base(messenger, entity, conditions, fieldDoubleValue?.ToString(CultureInfo.CurrentUICulture))
        {
            // Runs after the base constructor, so the stored number is the one passed in, or 0
            // when none was given.
            FieldDoubleValue = fieldDoubleValue ?? 0;
        }

        public double FieldDoubleValue
        {
            get => _fieldDoubleValue;
            set => SetProperty(ref _fieldDoubleValue, value);
        }

        public override object CurrentValue => FieldDoubleValue;

        /// <summary>
        /// Accepts empty text, or digits optionally followed by one dot or comma and more digits.
        /// "12," passes, while "-3" and "1e5" are refused by the base setter.
        /// </summary>
        public override string RegexExpression => @"^(\d+([.,]\d*)?)?$";

        protected override void RaiseFieldUpdated()
        {
            // Text that cannot be parsed sets the value to 0 rather than keeping the previous
            // number.
            if (double.TryParse(FieldTextValue.ToQuantityStringPresentationAccordingToCurrentUiCulture(), NumberStyles.Any, CultureInfo.CurrentUICulture, out double result))
            {
                FieldDoubleValue = result;
            }
            else
            {
                FieldDoubleValue = 0;
            }

            base.RaiseFieldUpdated();
        }
    }
}
