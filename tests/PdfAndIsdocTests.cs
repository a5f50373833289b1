/*
 * Checks the ToString text of PdfEncryption and the Xml property of TemplateIsdocResult.
 */
namespace NetReporter.Tests;

public class PdfAndIsdocTests
{
    [Fact]
    public void PdfEncryption_ToStringHidesPasswords()
    {
        var text = new PdfEncryption { UserPassword = "otevrit-123", OwnerPassword = "vlastnik-456" }.ToString();

        Assert.DoesNotContain("otevrit-123", text);
        Assert.DoesNotContain("vlastnik-456", text);
        Assert.Contains("UserPassword = ***, OwnerPassword = ***, AllowPrinting = True", text);
        // Without a UserPassword the text shows "none" there instead of "***".
        Assert.Contains("UserPassword = none", new PdfEncryption { OwnerPassword = "vlastnik-456" }.ToString());
    }

    [Fact]
    public void TemplateIsdocResult_XmlDropsBomAndIsNullWithoutContent()
    {
        byte[] content = [0xEF, 0xBB, 0xBF, .. "<Invoice/>"u8];

        // Xml leaves out the three leading bytes of Content, and it is null when Content is null.
        Assert.Equal("<Invoice/>", new TemplateIsdocResult(true, "faktura.isdoc", content, null, [], []).Xml);
        Assert.Null(new TemplateIsdocResult(false, null, null, "Šablona nemá ISDOC.", [], []).Xml);
    }
}
