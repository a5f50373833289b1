/*
 * Checks render options before a render starts and throws at the first problem found: an
 * ArgumentException, or an ArgumentOutOfRangeException for raster DPI. Validate runs the checks in
 * a fixed order (watermark text, PDF-only options and their combinations, the resource policy when
 * one is set, then raster DPI), and that order decides which message a caller sees when several
 * options are wrong. The PDF checks branch on the effective format. Attachment names are checked
 * only for PDF output with a non-empty list.
 */
using System.Net;
using NetReporter.Resources;

namespace NetReporter;

/// <summary>
/// Validace <see cref="RenderOptions"/> před renderem.
/// </summary>
public static class RenderOptionsValidator
{
    /// <summary>
    /// Pevný název přílohy (a název <c>/EmbeddedFiles</c> záznamu) pro vstupní data vkládaná podle <see cref="RenderOptions.EmbedData"/>.
    /// </summary>
    public const string EmbeddedDataFileName = "data.json";

    /// <summary>
    /// Ověří volby renderu.
    /// </summary>
    /// <param name="options">Volby renderu.</param>
    /// <param name="effectiveFormat">Skutečný výstupní formát renderu.</param>
    /// <exception cref="ArgumentException">Konfliktní volba, neplatný název přílohy nebo heslo, nebo volba platná jen pro PDF.</exception>
    /// <exception cref="ArgumentOutOfRangeException">Rozlišení obrazového výstupu je mimo povolený rozsah.</exception>
    public static void Validate(RenderOptions options, RenderFormat effectiveFormat)
    {
        var watermark = options.Watermark;
        if (watermark is not null && watermark.Contains("{{", StringComparison.Ordinal))
        {
            throw Invalid("Text vodoznaku (RenderOptions.Watermark) je doslovný a nesmí obsahovat binding '{{...}}'; binding použijte v kořenovém 'watermark' šablony.");
        }

        ValidatePdfOptions(options, effectiveFormat);

        var resourcePolicy = options.ResourcePolicy;
        if (resourcePolicy is not null)
        {
            ValidateResourcePolicy(resourcePolicy);
        }

        // The DPI range is enforced only for JPEG, PNG and WebP. For example, ImageDpi 700 fails
        // with Png but passes unchecked with Pdf.
        if (effectiveFormat is RenderFormat.Jpeg or RenderFormat.Png or RenderFormat.Webp && (options.ImageDpi < RenderOptions.MinImageDpi || options.ImageDpi > RenderOptions.MaxImageDpi))
        {
            throw new ArgumentOutOfRangeException(nameof(options), options.ImageDpi,
                $"Rozlišení obrazového výstupu (RenderOptions.ImageDpi) musí být {RenderOptions.MinImageDpi} až {RenderOptions.MaxImageDpi} DPI.");
        }
    }

    /// <summary>
    /// Ověří zásady zdrojů: nezáporné limity velikostí, absolutní povolené adresáře
    /// a platné host matchery bez schématu, portu a cesty.
    /// </summary>
    /// <exception cref="ArgumentException">Zásada zdrojů není konzistentní.</exception>
    public static void ValidateResourcePolicy(ResourcePolicy policy)
    {
        var limits = policy.Limits;
        if (limits is null)
        {
            throw Invalid("ResourcePolicy.Limits je null.");
        }

        // Image and PDF size limits must be at least 1, while a font limit of 0 is accepted and,
        // per the message, turns custom fonts off.
        if (limits.MaxImageBytes <= 0 || limits.MaxPdfBytes <= 0 || limits.MaxFontBytes < 0)
        {
            throw Invalid("Limity velikosti zdrojů (ResourcePolicy.Limits) musí být kladné (u písem smí být 0 = vlastní písma jsou zakázaná).");
        }

        if (limits.MaxImagePixels <= 0)
        {
            throw Invalid("Limit počtu bodů obrázku (ResourcePolicy.Limits.MaxImagePixels) musí být kladný.");
        }

        if (limits.DownloadTimeout <= TimeSpan.Zero)
        {
            throw Invalid("Časový limit stažení zdroje (ResourcePolicy.Limits.DownloadTimeout) musí být kladný.");
        }

        if (limits.MaxRemoteDownloadsPerRender < 0 || limits.MaxRemoteBytesPerRender < 0)
        {
            throw Invalid("Limity stahování na jeden render (ResourcePolicy.Limits.MaxRemoteDownloadsPerRender, MaxRemoteBytesPerRender) nesmí být záporné.");
        }

        // Enum.IsDefined rejects integers cast to the enum that match no named member, such as
        // (LocalFiles)99, which the earlier checks would let through.
        if (!Enum.IsDefined(policy.LocalFiles))
        {
            throw Invalid($"ResourcePolicy.LocalFiles má neplatnou hodnotu {(int)policy.LocalFiles}.");
        }

        if (!Enum.IsDefined(policy.Remote))
        {
            throw Invalid($"ResourcePolicy.Remote má neplatnou hodnotu {(int)policy.Remote}.");
        }

        foreach (var directory in policy.AllowedDirectories)
        {
            // Each directory must be non-blank, rooted according to Path.IsPathRooted and free of
            // NUL characters. The first bad entry stops validation.
            if (string.IsNullOrWhiteSpace(directory) || !Path.IsPathRooted(directory) || directory.Contains('\0'))
            {
                throw Invalid($"ResourcePolicy.AllowedDirectories: '{directory}' není absolutní cesta k adresáři.");
            }
        }

        foreach (var host in policy.AllowedHosts)
        {
            if (!IsValidHostPattern(host))
            {
                throw Invalid($"ResourcePolicy.AllowedHosts: '{host}' není jméno hosta, '*.doména' ani IP adresa (bez schématu, portu a cesty).");
            }
        }
    }

    /// <summary>
    /// Accepts a host name, a '*.' wildcard followed by a host name, or an IP literal. A string
    /// with a slash, backslash, colon, '@', '?', '#' or whitespace is rejected unless the whole
    /// string parses as an IP address, which lets IPv6 literals such as ::1 through despite their
    /// colons.
    /// </summary>
    private static bool IsValidHostPattern(string host)
    {
        if (string.IsNullOrWhiteSpace(host) || host.AsSpan().ContainsAny("/\\:@?# \t") && !IPAddress.TryParse(host, out _))
        {
            return false;
        }

        // Strips one leading '*.' so that '*.example.org' is checked as 'example.org'. Any other
        // asterisk, as in 'a*.org' or '*.*.org', leaves a '*' in the name and fails, and '*.'
        // alone leaves an empty name.
        var name = host.StartsWith("*.", StringComparison.Ordinal) ? host[2..] : host;
        return name.Length > 0 && !name.Contains('*') && Uri.CheckHostName(name) != UriHostNameType.Unknown;
    }

    /// <summary>
    /// For a non-PDF format, every PDF-only option that is set is collected so that one message
    /// names them all. EmbedData and EmbedIsdoc count only when true, so null and false are
    /// equivalent here.
    /// </summary>
    private static void ValidatePdfOptions(RenderOptions options, RenderFormat effectiveFormat)
    {
        var hasAttachments = options.Attachments is { Count: > 0 };

        if (effectiveFormat != RenderFormat.Pdf)
        {
            List<string> pdfOnly = new();
            if (options.PdfConformance != PdfConformance.None) { pdfOnly.Add(nameof(options.PdfConformance)); }
            if (hasAttachments) { pdfOnly.Add(nameof(options.Attachments)); }
            if (options.EmbedData == true) { pdfOnly.Add(nameof(options.EmbedData)); }
            if (options.EmbedIsdoc == true) { pdfOnly.Add(nameof(options.EmbedIsdoc)); }
            if (options.Encryption is not null) { pdfOnly.Add(nameof(options.Encryption)); }
            if (pdfOnly.Count > 0)
            {
                throw Invalid($"Volby {string.Join(", ", pdfOnly)} platí jen pro formát PDF, ale vykresluje se {effectiveFormat}: výstup by neměl požadované vlastnosti.");
            }

            return;
        }

        // Encryption is checked only for PDF. The owner password must be non-blank and must differ
        // ordinally from the user password, so a null user password with any non-blank owner
        // password passes.
        if (options.Encryption is { } encryption)
        {
            if (options.PdfConformance != PdfConformance.None)
            {
                throw Invalid("PDF/A (RenderOptions.PdfConformance) nepovoluje šifrování: volby PdfConformance a Encryption nejde spojit.");
            }

            if (string.IsNullOrWhiteSpace(encryption.OwnerPassword))
            {
                throw Invalid("Šifrování PDF (RenderOptions.Encryption) vyžaduje neprázdné heslo vlastníka (OwnerPassword).");
            }

            if (string.Equals(encryption.UserPassword, encryption.OwnerPassword, StringComparison.Ordinal))
            {
                throw Invalid("Heslo pro otevření (UserPassword) a heslo vlastníka (OwnerPassword) musí být různé: jinak by čtenář získal i plná práva.");
            }
        }

        // Attachments and embedding are rejected only for PdfA2B; other conformance levels go on
        // to the per-attachment checks.
        if (options.PdfConformance == PdfConformance.PdfA2B && (hasAttachments || options.EmbedData == true || options.EmbedIsdoc == true))
        {
            throw Invalid("PDF/A-2b nepovoluje přílohy: volby Attachments, EmbedData = true a EmbedIsdoc = true nejde s PdfConformance.PdfA2B spojit (PDF/A-3b přílohy povoluje).");
        }

        if (hasAttachments)
        {
            ValidateAttachments(options.Attachments!, options.EmbedData == true);
        }
    }

    /// <summary>
    /// Walks the list in order and throws at the first bad entry, naming its index. Names are
    /// compared case-insensitively, so 'Faktura.pdf' followed by 'faktura.PDF' fails at index 1.
    /// </summary>
    private static void ValidateAttachments(IReadOnlyList<PdfAttachment> attachments, bool embeddingData)
    {
        var seenNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < attachments.Count; i++)
        {
            var attachment = attachments[i];
            if (attachment is null)
            {
                throw Invalid($"Attachments[{i}] je null.");
            }

            if (string.IsNullOrWhiteSpace(attachment.FileName))
            {
                throw Invalid($"Attachments[{i}]: název souboru přílohy (FileName) je povinný.");
            }

            // Slashes, backslashes and characters U+0000 to U+001F are refused, so the name cannot
            // carry a path or control codes.
            if (attachment.FileName.AsSpan().ContainsAny('/', '\\') || attachment.FileName.AsSpan().ContainsAnyInRange('\0', '\u001F'))
            {
                throw Invalid($"Attachments[{i}]: název souboru přílohy '{attachment.FileName}' nesmí obsahovat cestu ani řídicí znaky.");
            }

            if (!seenNames.Add(attachment.FileName))
            {
                throw Invalid($"Attachments[{i}]: název souboru přílohy '{attachment.FileName}' se opakuje (porovnává se bez ohledu na velikost písmen).");
            }

            // The reserved data file name counts only when input data is embedded. With EmbedData
            // false or null, an attachment may use that name.
            if (embeddingData && string.Equals(attachment.FileName, EmbeddedDataFileName, StringComparison.OrdinalIgnoreCase))
            {
                throw Invalid($"Attachments[{i}]: název '{EmbeddedDataFileName}' je vyhrazený pro vstupní data (RenderOptions.EmbedData = true).");
            }
        }
    }

    /// <summary>
    /// ParamName is "options" even when ValidateResourcePolicy is called on its own.
    /// </summary>
    private static ArgumentException Invalid(string message) => new(message, "options");
}
