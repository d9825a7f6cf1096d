/*
 * Holds opening and closing tag strings for the html and style elements.
 */
namespace Assistant.Common;

public static class HtmlConstants 
{
    public static string HtmlTag = "<html>";
    public static string HtmlCloseTag = "</html>";

    public static string HtmlStyleTag = "<style>";
    public static string HtmlStyleCloseTag = "</style>";
}
