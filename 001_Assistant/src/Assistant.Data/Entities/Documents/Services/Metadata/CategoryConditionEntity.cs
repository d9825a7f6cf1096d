/*
 * Holds one conditional rule as data: a field code and value to test, and a target field code with
 * a ConditionAction; the class only stores them and evaluates nothing.
 */
using Assistant.Data.Enums.Services;

namespace Assistant.Data.Entities.Documents.Services.Metadata
{
    public class CategoryConditionEntity
    {
        public CategoryConditionEntity(string ifFieldCode, string ifValue, string doFieldCode, ConditionAction doAction)
        {
            IfFieldCode = ifFieldCode;
            IfValue = ifValue;
            DoFieldCode = doFieldCode;
            DoAction = doAction;
        }

        public string IfFieldCode { get; }
        public string IfValue { get; }
        public string DoFieldCode { get; }
        public ConditionAction DoAction { get; }
    }
}
