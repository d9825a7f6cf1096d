/*
 * Sets the fixed encodings of true and false in four forms: digit strings, single letters,
 * integers and words. It also holds a long debug manager identifier.
 */
namespace Assistant.Common;

public static class CrmConstants
{
    public const string TrueStringPresentation = "1";

    public const string FalseStringPresentation = "0";

    public const string TrueCharPresentation = "Y";

    public const string FalseCharPresentation = "N";

    public const int TrueIntPresentation = 1;

    public const int FalseIntPresentation = 0;

    public const string TrueTextStringPresentation = "True";

    public const string FalseTextStringPresentation = "False";
    
    public const long DebugManagerId = 20000077159;
}
