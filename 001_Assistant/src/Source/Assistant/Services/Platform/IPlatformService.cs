namespace Assistant.Services;

public interface IPlatformService
{
    string StoreLink { get; }

    void Quit();

    /// <summary>
    /// A plain getter, so its value may change between reads.
    /// </summary>
    bool IsAppAlive { get; }

    /// <summary>
    /// Returns concrete platform fonts in HTML format.
    /// For webview rendering
    /// </summary>
    /// <returns>
    /// <see cref="System.ValueTuple{T1,T2,T3,T4}"/>
    /// item1 - font to render Generic docs fonts: 14px standard or 18px paginated format docs
    /// item2 - font to render Invoice docs fonts: 11px standard(always) docs
    /// item3 - font to render Invoice Small docs fonts: 8px standard doc
    /// item4 - font to render Local documents invoice 14px standard docs
    /// </returns>
    (string genericFont, string invoiceFont, string localInVoiceFont, string invoiceSmallFont) GetPlatformHtmlFonts();
}
