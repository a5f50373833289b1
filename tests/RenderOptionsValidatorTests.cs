/*
 * Drives RenderOptionsValidator.Validate and ValidateResourcePolicy with accepted and refused
 * inputs. Refused cases are theory data that pair an input with a fragment of the expected
 * ArgumentException message, so the wording of each check is pinned. The last test sets two faults
 * at once to show which check runs first: PDF-only options before the resource policy.
 */
namespace NetReporter.Tests;

using NetReporter.Resources;

public class RenderOptionsValidatorTests
{
    /// <summary>
    /// One byte of content keeps attachments alike apart from their file names.
    /// </summary>
    private static PdfAttachment Attachment(string fileName) => new() { FileName = fileName, Content = new byte[] { 1 } };

    private static PdfEncryption Encryption(string? user, string owner) => new() { UserPassword = user, OwnerPassword = owner };

    [Fact]
    public void Validate_AcceptsFullPdfOptions()
    {
        var options = new RenderOptions
        {
            Format = RenderFormat.Pdf,
            Watermark = "KONCEPT",
            Encryption = Encryption("user", "owner"),
            Attachments = [Attachment("faktura.xml"), Attachment("Priloha.pdf")],
        };
        RenderOptionsValidator.Validate(options, RenderFormat.Pdf);

        // PDF/A-3b passes with embedded data and an attachment, while PDF/A-2b below refuses both
        // attachments and EmbedIsdoc.
        var archive = new RenderOptions { PdfConformance = PdfConformance.PdfA3B, EmbedData = true, Attachments = [Attachment("faktura.xml")] };
        RenderOptionsValidator.Validate(archive, RenderFormat.Pdf);
    }

    /// <summary>
    /// Each case is validated for RenderFormat.Pdf; the second item is a fragment the message must
    /// contain.
    /// </summary>
    public static TheoryData<RenderOptions, string> RefusedPdfOptions => new()
    {
        { new RenderOptions { Watermark = "Kopie {{customer.name}}" }, "binding" },
        { new RenderOptions { Encryption = Encryption(null, "owner"), PdfConformance = PdfConformance.PdfA3B }, "nepovoluje šifrování" },
        { new RenderOptions { Encryption = Encryption("user", " ") }, "neprázdné heslo vlastníka" },
        { new RenderOptions { Encryption = Encryption("same", "same") }, "musí být různé" },
        { new RenderOptions { PdfConformance = PdfConformance.PdfA2B, Attachments = [Attachment("a.txt")] }, "PDF/A-2b" },
        { new RenderOptions { PdfConformance = PdfConformance.PdfA2B, EmbedIsdoc = true }, "PDF/A-2b" },
        { new RenderOptions { Attachments = [null!] }, "Attachments[0] je null" },
        { new RenderOptions { Attachments = [Attachment(" ")] }, "je povinný" },
        { new RenderOptions { Attachments = [Attachment("dir/a.txt")] }, "nesmí obsahovat cestu" },
        { new RenderOptions { Attachments = [Attachment("a\u0001.txt")] }, "nesmí obsahovat cestu" },
        { new RenderOptions { Attachments = [Attachment("Doc.pdf"), Attachment("doc.PDF")] }, "Attachments[1]: název souboru přílohy 'doc.PDF' se opakuje" },
        { new RenderOptions { EmbedData = true, Attachments = [Attachment("DATA.json")] }, "vyhrazený" },
    };

    [Theory]
    [MemberData(nameof(RefusedPdfOptions))]
    public void Validate_RefusesConflictingPdfOptions(RenderOptions options, string expected)
    {
        var error = Assert.Throws<ArgumentException>(() => RenderOptionsValidator.Validate(options, RenderFormat.Pdf));
        Assert.Contains(expected, error.Message);
        // Every refused case names the options parameter.
        Assert.Equal("options", error.ParamName);
    }

    [Fact]
    public void Validate_NamesEveryPdfOnlyOptionOnOtherFormats()
    {
        var options = new RenderOptions
        {
            PdfConformance = PdfConformance.PdfA3B,
            Attachments = [Attachment("a.txt")],
            EmbedData = true,
            EmbedIsdoc = true,
            Encryption = Encryption(null, "owner"),
        };
        var error = Assert.Throws<ArgumentException>(() => RenderOptionsValidator.Validate(options, RenderFormat.Html));
        // All PDF-only options that are set are named in one message, in this order, together with
        // the format being rendered; Encryption counts as set even without a UserPassword.
        Assert.StartsWith("Volby PdfConformance, Attachments, EmbedData, EmbedIsdoc, Encryption platí jen pro formát PDF, ale vykresluje se Html", error.Message);

        // A user attachment may be named data.json while the data is not embedded.
        RenderOptionsValidator.Validate(new RenderOptions { EmbedData = false, Attachments = [Attachment("data.json")] }, RenderFormat.Pdf);
    }

    [Theory]
    [InlineData(RenderFormat.Png)]
    [InlineData(RenderFormat.Jpeg)]
    [InlineData(RenderFormat.Webp)]
    public void Validate_RefusesDpiOutOfRangeForRasterFormats(RenderFormat format)
    {
        // 0 and 601 are refused with ArgumentOutOfRangeException and 600 passes, while 601 passes
        // for Pdf, so PDF does not get this range check.
        Assert.Throws<ArgumentOutOfRangeException>(() => RenderOptionsValidator.Validate(new RenderOptions { ImageDpi = 0 }, format));
        Assert.Throws<ArgumentOutOfRangeException>(() => RenderOptionsValidator.Validate(new RenderOptions { ImageDpi = 601 }, format));
        RenderOptionsValidator.Validate(new RenderOptions { ImageDpi = 600 }, format);
        RenderOptionsValidator.Validate(new RenderOptions { ImageDpi = 601 }, RenderFormat.Pdf);
    }

    [Fact]
    public void ValidateResourcePolicy_AcceptsDefaultsAndDisabledFonts()
    {
        RenderOptionsValidator.ValidateResourcePolicy(new ResourcePolicy());
        RenderOptionsValidator.ValidateResourcePolicy(new ResourcePolicy
        {
            LocalFiles = LocalFileAccess.AllowedDirectories,
            AllowedDirectories = ["/srv/reports"],
            Remote = RemoteAccess.AllowedHosts,
            AllowedHosts = ["*.example.org", "::1", "cdn.example.com"],
            Limits = new ResourceLimits { MaxFontBytes = 0, MaxRemoteDownloadsPerRender = 0, MaxRemoteBytesPerRender = 0 },
        });
    }

    public static TheoryData<ResourcePolicy, string> RefusedPolicies => new()
    {
        { new ResourcePolicy { Limits = null! }, "Limits je null" },
        { new ResourcePolicy { Limits = new ResourceLimits { MaxImageBytes = 0 } }, "Limity velikosti" },
        { new ResourcePolicy { Limits = new ResourceLimits { MaxPdfBytes = 0 } }, "Limity velikosti" },
        { new ResourcePolicy { Limits = new ResourceLimits { MaxFontBytes = -1 } }, "Limity velikosti" },
        { new ResourcePolicy { Limits = new ResourceLimits { MaxImagePixels = 0 } }, "MaxImagePixels" },
        { new ResourcePolicy { Limits = new ResourceLimits { DownloadTimeout = TimeSpan.Zero } }, "DownloadTimeout" },
        { new ResourcePolicy { Limits = new ResourceLimits { MaxRemoteDownloadsPerRender = -1 } }, "nesmí být záporné" },
        { new ResourcePolicy { Limits = new ResourceLimits { MaxRemoteBytesPerRender = -1 } }, "nesmí být záporné" },
        { new ResourcePolicy { LocalFiles = (LocalFileAccess)7 }, "LocalFiles má neplatnou hodnotu 7" },
        { new ResourcePolicy { Remote = (RemoteAccess)9 }, "Remote má neplatnou hodnotu 9" },
        { new ResourcePolicy { AllowedDirectories = ["reports/images"] }, "není absolutní cesta" },
        { new ResourcePolicy { AllowedHosts = ["host:8080"] }, "'host:8080'" },
        { new ResourcePolicy { AllowedHosts = ["a.*.org"] }, "'a.*.org'" },
        { new ResourcePolicy { AllowedHosts = ["*."] }, "'*.'" },
    };

    [Theory]
    [MemberData(nameof(RefusedPolicies))]
    public void ValidateResourcePolicy_RefusesBrokenRules(ResourcePolicy policy, string expected)
    {
        var error = Assert.Throws<ArgumentException>(() => RenderOptionsValidator.ValidateResourcePolicy(policy));
        // Unlike the PDF option test, ParamName is not checked here.
        Assert.Contains(expected, error.Message);
    }

    [Fact]
    public void Validate_ChecksResourcePolicyAfterPdfOptions()
    {
        var options = new RenderOptions { ResourcePolicy = new ResourcePolicy { AllowedHosts = ["a/b"] } };
        // A bad host list is refused for Svg too, so the policy is checked for a format other than
        // PDF.
        Assert.Contains("'a/b'", Assert.Throws<ArgumentException>(() => RenderOptionsValidator.Validate(options, RenderFormat.Svg)).Message);

        var both = new RenderOptions { ResourcePolicy = options.ResourcePolicy, EmbedData = true };
        // With a PDF-only option and the same bad policy, the PDF-only message comes out, so that
        // check runs first.
        Assert.Contains("platí jen pro formát PDF", Assert.Throws<ArgumentException>(() => RenderOptionsValidator.Validate(both, RenderFormat.Svg)).Message);
    }
}
