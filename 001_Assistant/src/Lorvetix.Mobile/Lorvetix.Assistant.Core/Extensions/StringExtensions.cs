/*
 * Extension helpers over strings, each stand-alone with no shared state beyond the slash, plus and
 * question-mark constants. They cover phone prefix handling, display fallbacks, slash-split
 * document titles, decimal-separator swaps, query-string editing, HTML detection and restyling, QR
 * code product extraction, JSON deserialization, phone normalization and filter length checks.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Assistant.Common;
using RENRILIO.Extensions;
using Newtonsoft.Json;

namespace Assistant.Extensions;

public static class StringExtensions
{
    private const char Slash = '/';
    private const char Plus = '+';
    private const string QueryParametersIdentification = "?";
        
    /// <summary>
    /// Trim drops every leading and trailing plus, so "++380" becomes "380"; a null string throws.
    /// </summary>
    public static string ToTrimmedPhoneNumber(this string str)
    {
        return str.Trim(Plus);
    }
        
    /// <summary>
    /// Text that IsEmpty reports as empty comes back unchanged; anything else gets one plus
    /// prefixed, even if it already has one.
    /// </summary>
    public static string ToUntrimmedPhoneNumber(this string str)
    {
        return str.IsEmpty() ? str : Plus + str;
    }

    /// <summary>
    /// Falls back to a dash unless another default is given.
    /// </summary>
    public static string ValueOfDefault(this string str, string defaultValue = "-")
    {
        return str.IsNotEmpty() ? str : defaultValue;
    }
        
    /// <summary>
    /// For "inv/123" only the uppercased prefix, passed through WrapWithSeparator with '%', is
    /// returned; with no slash or several slashes, the whole string is uppercased.
    /// </summary>
    public static string GetDocumentTypeTitle(this string str)
    {
        if (str.IsEmpty())
        {
            return null;
        }
            
        var split = str.Split(Slash);
        if (split.Length == 2)
        {
            return $"{split[0].ToUpper().WrapWithSeparator('%')}";
        }
        return str.ToUpper();
    }
        
    /// <summary>
    /// Keeps the number after the slash: "inv/12a" gives the wrapped "INV" plus "/12A", or
    /// "INV/12A" when wrapping is off.
    /// </summary>
    public static string GetDocumentFormattedTitle(this string str, bool wrapWithSeparator = true)
    {
        if (str.IsEmpty())
        {
            return null;
        }
            
        var split = str.Split(Slash);
        if (split.Length != 2)
        {
            return str.ToUpper();
        }
            
        var prefix = split[0].ToUpper();
        if (wrapWithSeparator)
        {
            prefix = prefix.WrapWithSeparator('%');
        }
        var number = split[1].ToUpper();

        return $"{prefix}{Slash}{number}";
    }
    
    /// <summary>
    /// Both dots and commas become the invariant separator, a dot, so "1,5" becomes "1.5" and
    /// "1,234.5" becomes "1.234.5".
    /// </summary>
    public static string ToInvariantCultureStringPresentation(this string currentUiCultureStringPresentation)
    {
        return currentUiCultureStringPresentation
            .Replace(".", CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator)
            .Replace(",", CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
    }
    
    /// <summary>
    /// Empty input gives "0"; otherwise dots and commas become the current UI culture's decimal
    /// separator, so "1.5" reads "1,5" under a culture that uses a comma.
    /// </summary>
    public static string ToQuantityStringPresentationAccordingToCurrentUiCulture(this string invariantQuantityStringPresentation)
    {
        return invariantQuantityStringPresentation.IsEmpty()
            ? 0.ToString()
            : invariantQuantityStringPresentation
                .Replace(".", CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator)
                .Replace(",", CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator);
    }

    /// <summary>
    /// Works on the raw text. A name already present has its value read with ParseQueryString, and
    /// each occurrence of name=old is replaced, so "a?x=1" with x and 2 gives "a?x=2". An absent
    /// name is appended after &amp;, or after ? when the string has none.
    /// </summary>
    public static string AddOrReplaceQueryParameter(this string str, string queryParameterName, string queryParameterValue)
    {
        var queryParameterQueryForm = queryParameterName + "=" + queryParameterValue;
        if (str.Contains(QueryParametersIdentification))
        {
            var queryParameterQueryFormOld = HttpUtility.ParseQueryString(str.Substring(str.IndexOf(QueryParametersIdentification, StringComparison.Ordinal))).Get(queryParameterName);
            if (queryParameterQueryFormOld != null)
            {
                var currentQueryParamForm = queryParameterName + "=" + queryParameterQueryFormOld;
                str = str.Replace(currentQueryParamForm, queryParameterQueryForm);
            }
            else
            {
                str = $"{str}&{queryParameterQueryForm}";
            }
        }
        else
        {
            str = $"{str}{QueryParametersIdentification}{queryParameterQueryForm}";
        }

        return str;
    }

    /// <summary>
    /// Matches a '&lt;', then any quoted runs or characters other than quotes and '&gt;', then
    /// '&gt;', so "a &lt;b&gt; c" counts as HTML and "a &lt; b" does not.
    /// </summary>
    public static bool IsHtml(this string str)
    {
        if (str.IsEmpty())
        {
            return false;
        }

        Regex re = new Regex(@"<(""[^""]*""|'[^']*'|[^'"">])*>");
        return re.IsMatch(str);
    }

    public static string UpdateImageSourcesInHtml(this string str, string domain)
    {
        if (str.IsEmpty())
        {
            return str;
        }

        // Src values not starting with http get the domain prefixed; the others are left as they
        // are.
        Regex re = new Regex(@"<img.*?src=""(?<url>.*?)"".*?>");
        var matches = re.Matches(str);
        foreach (Match match in matches)
        {
            var oldImageSource = match.Groups["url"].Value;
            if (!oldImageSource.StartsWith("http") && !oldImageSource.StartsWith("https"))
            {
                var newImageSource = domain + oldImageSource;
                var urlGroup = match.Groups["url"];
                // The url group's offset inside the match lets only the src value be swapped: for
                // <img src="/a.png"> the offset is 10, and domain D gives <img src="D/a.png">.
                var offset = urlGroup.Index - match.Index;
                var newImageTag = match.Value.Substring(0, offset) + newImageSource + match.Value.Substring(offset + urlGroup.Length);
                // Replace rewrites every identical tag in the string, not only this match.
                str = str.Replace(match.Value, newImageTag);
            }
        }

        return str;
    }

/// <summary>
/// Wraps the text in the HTML tag constants if they are missing and removes the first existing
/// style block. It then inserts a viewport meta tag and a style block, built from the font URLs and
/// sizes, right after the opening tag.
/// </summary>
public static string ApplyHtmlStyles(this string str, 
(string urlResourceRoboto, string urlResourceRobotoBold, string fontSize, string boldTextFontSize) args)
{
    if (str.IsEmpty())
    {
        return str;
    }

    var styles = @$"<meta name=""viewport"" content=""width=device-width, initial-scale=1.0"">
                <style>
                    @font-face {{
                        font-family: robotoFont;
                        src: {args.urlResourceRoboto};
                    }}
                    @font-face {{
                        font-family: robotoBoldFont;
                        src: {args.urlResourceRobotoBold};
                    }}
                    html, body
                    {{
                        font-size: {args.fontSize};
                        padding: 0;
                        margin: 0;
                    }}
                    b {{
                        font-size: {args.boldTextFontSize};
                        font-family: robotoBoldFont;
                        color: #3A3A3C;
                    }}
                    div {{
                        font-family: robotoFont;
                        color: #8E8E93;
                        padding: 0;
                        margin: 0;
                        box-sizing: border-box;
                    }}
                    img {{
                        margin-top: 16px;
                        margin-bottom: 16px;
                        width: 100%;
                    }}
                </style>";

    var stringBuilder = new StringBuilder(str);
    if (!str.Contains(HtmlConstants.HtmlTag))
    {
        stringBuilder
            .Insert(0, HtmlConstants.HtmlTag)
            .Append(HtmlConstants.HtmlCloseTag);
    }

    if (str.Contains(HtmlConstants.HtmlStyleTag)){
        // Indices come from the builder, which may already hold the inserted opening tag, so they
        // fit the buffer being edited.
        var startIndex = stringBuilder.ToString().IndexOf(HtmlConstants.HtmlStyleTag);
        var length = stringBuilder.ToString().IndexOf(HtmlConstants.HtmlStyleCloseTag) - startIndex + HtmlConstants.HtmlStyleCloseTag.Length;
        stringBuilder.Remove(startIndex, length);
    }

    stringBuilder.Insert(HtmlConstants.HtmlTag.Length, styles);

    return stringBuilder.ToString();
}

public static string GetProductCodeFromQrCode(this string qrCode)
{
    // A match anywhere in the string counts, and the product code is then taken as the last eight
    // characters.
    var regex = new Regex(@"https?:\/\/(?:www\.|(?!www))27|lorvetixk\.[^\s]{2,}\/\d{8}");
    if (!regex.Match(qrCode).Success)
    {
        return string.Empty;
    }
    return qrCode.Substring(qrCode.Length - 8);
}

public static TOut Deserialize<TOut>(this string stringData) where TOut : class
{
    // Empty input returns null without calling Json.NET.
    if (stringData.IsEmpty())
    {
        return default;
    }

    return JsonConvert.DeserializeObject<TOut>(stringData);
}

public static string AppendUrlParam(this string url, string urlParam)
{
    // The parameter is appended as given, with no encoding and no duplicate check.
    if (url.Contains('?'))
    {
        return url + "&" + urlParam;
    }

    return url + "?" + urlParam;
}

public static string ToValidatedPhoneNumber(this string phone, bool throwOnError = false)
{
    try
    {
        // At most one leading match is removed before +380 is prefixed; any exception, including
        // one from null input, is caught and gives empty unless throwOnError is set.
        var rgx = new Regex(@"^(\+?3?8?0)(?!\d{10})?");
        var phone2 = rgx.Replace(phone, string.Empty, 1);
        return $"+380{phone2}";
    }
    catch (Exception)
    {
        if (throwOnError)
        {
            throw;
        }

        return string.Empty;
    }
}

public static bool IsFilterApplicable(this string filter, int minFilterSymbolsAmount = 3)
{
    // Null or whitespace is never applicable; otherwise the trimmed length must reach the minimum,
    // three by default.
    return !string.IsNullOrWhiteSpace(filter) &&
           filter.Trim().Length >= minFilterSymbolsAmount;
}
}
