/*
 * One app run logs in, scans a barcode, opens the first history item, sends it to the cart and
 * switches to tab 1, dumping the product screen and then the cart screen.
 */
using Xunit;

namespace Assistant.Tests;

// A scanned product lands in the scan history, opens with its details, and goes to the cart.
public class ScanToCartTests
{
    [Fact]
    public void ScannedProduct_OpensFromTheHistory_AndGoesToTheCartAtItsPrice()
    {
        using var app = new RunningApp();

        var screens = app.Run(RunningApp.LogIn().Concat(new[]
        {
            "scan 4820000000011", "item recyclerView 0", "screen", "tap toCartButton", "item tab_layout 1", "screen"
        }).ToArray());

        // The product dump ends where the cart screen's header begins.
        var product = screens[screens.IndexOf("== ProductDetailsRootActivity")..screens.IndexOf("== TabsRootActivity")];
        Assert.Contains("#barcode \"4820000000011\"", product);
        Assert.Contains("#vendorCode \"D-12345\"", product);

        var cart = screens[screens.LastIndexOf("== TabsRootActivity")..];
        Assert.Contains("#productBarcodeTextView \"D-12345\"", cart);
        Assert.Contains("#et_quantity_value \"1\"", cart);
        // Only the amount and the space after it are matched.
        Assert.Contains("#total_price_text_view \"2 399 ", cart);
    }
}
