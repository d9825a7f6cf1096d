/*
 * Holds four strings keyed ifFieldCode, ifValue, doFieldCode and doAction. Nothing in this type
 * evaluates them.
 */
namespace Assistant.Data.Dtos.Documents.Services.Metadata;

public class SectionConditionDto
{
    [Newtonsoft.Json.JsonProperty("ifFieldCode")]
    public string IfFieldCode { get; set; }

    [Newtonsoft.Json.JsonProperty("ifValue")]
    public string IfValue { get; set; }

    [Newtonsoft.Json.JsonProperty("doFieldCode")]
    public string DoFieldCode { get; set; }

    [Newtonsoft.Json.JsonProperty("doAction")]
    public string DoAction { get; set; }
}
