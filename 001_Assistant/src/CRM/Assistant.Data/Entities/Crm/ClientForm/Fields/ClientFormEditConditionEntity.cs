/*
 * Immutable description of a rule between two form fields. It holds a source field code with a
 * value and a ClientFormConversionOperator, and a target field code with a
 * ClientFormConversionAction. It only stores these five values; nothing here evaluates the rule.
 */
using Assistant.Data.Enums.ClientForm;

namespace Assistant.Data.Entities.Crm.ClientForm.Fields
{
    public class ClientFormEditConditionEntity
    {
        public ClientFormEditConditionEntity(string ifFieldCode, string ifValue, ClientFormConversionOperator ifValueOperation, string doFieldCode, ClientFormConversionAction doAction)
        {
            IfFieldCode = ifFieldCode;
            IfValue = ifValue;
            IfValueOperation = ifValueOperation;
            DoFieldCode = doFieldCode;
            DoAction = doAction;
        }

        public string IfFieldCode { get; }
        
        public string IfValue { get; }
        
        public ClientFormConversionOperator IfValueOperation { get; }
        
        public string DoFieldCode { get;}
        
        public ClientFormConversionAction DoAction { get; }
    }
}
