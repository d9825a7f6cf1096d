using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Extensions;
using System.Globalization;

namespace Assistant.ViewModel.Crm.ClientForm.Items
{
    public class ClientFormDoubleFieldItemViewModel : ClientFormStringFieldItemViewModel
    {
        private double _fieldDoubleValue;
        public double FieldDoubleValue
        {
            get => _fieldDoubleValue;
            set => SetProperty(ref _fieldDoubleValue, value);
        }

        public override object CurrentValue => FieldDoubleValue;

        public override string RegexExpression => @"^(\d+([.,]\d*)?)?$";

        protected override void RaiseFieldUpdated()
        {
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
