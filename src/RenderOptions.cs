using System.Collections.Generic;

namespace NetReporter;

/// <summary>
/// Volby renderu.
/// </summary>
public sealed class RenderOptions
{
    /// <summary>
    /// Pevná ochrana proti zacyklenému rozvržení, které nikdy nenastaví <c>EndOfContent</c>, a proti šablonám
    /// produkujícím neomezené množství stránek. Zvolte větší hodnotu u skutečně rozsáhlých dokumentů nebo
    /// nižší hodnotu v interaktivním náhledu.
    /// </summary>
    public const int DefaultMaxPages = 10000;

    /// <summary>Konzervativní horní mez diagnostik bindingů.</summary>
    public const int DefaultMaxBindingDiagnostics = 200;

    /// <summary>Limit jedinečných složených <c>CSharpExpression</c> při <see cref="RenderOptions.RenderBindingsAsExpressions"/>.</summary>
    public const int DefaultMaxCSharpExpressions = 2000;

    /// <summary>Výchozí rozlišení rastrových formátů v DPI.</summary>
    public const int DefaultImageDpi = 288;

    /// <summary>Nejnižší povolené rozlišení rastrových formátů v DPI.</summary>
    public const int MinImageDpi = 1;

    /// <summary>Nejvyšší povolené rozlišení rastrových formátů v DPI.</summary>
    public const int MaxImageDpi = 600;

    /// <summary>Výstupní formát.</summary>
    public RenderFormat Format { get; init; }

    /// <summary>Bezpečnostní limit počtu stránek jednoho renderu; jeho překročení vyvolá <see cref="RenderPageLimitExceededException"/>.</summary>
    public int MaxPages { get; init; } = DefaultMaxPages;

    /// <summary>Vykreslovat bindingy jako odvozené <c>CSharpExpression</c>.</summary>
    public bool RenderBindingsAsExpressions { get; init; }

    /// <summary>Debug režim.</summary>
    public bool DebugMode { get; init; }

    /// <summary>
    /// Explicitní režim validace parseru šablony.
    /// </summary>
    public NetReporter.Template.Parsing.ParserValidationMode ValidationMode { get; init; }

    /// <summary>
    /// Omezuje, kolik diagnostik vzniklých skládáním bindingů se vrátí vykreslovači. Výchozí limit je úmyslně konzervativní.
    /// </summary>
    public int MaxBindingDiagnostics { get; init; } = DefaultMaxBindingDiagnostics;

    /// <summary>Bezpečnostní limit unikátních složených <c>CSharpExpression</c>.</summary>
    public int MaxCSharpExpressions { get; init; } = DefaultMaxCSharpExpressions;

    /// <summary>
    /// Callback vyvolaný s diagnostikami bindingů.
    /// </summary>
    public BindingDiagnosticsCallback? OnBindingDiagnostics { get; init; }

    /// <summary>
    /// Povolit lokální soubory jako zdroje obrázků.
    /// </summary>
    public bool AllowLocalImageSources { get; init; } = true;

    /// <summary>
    /// Povolit lokální soubory jako zdroje PDF.
    /// </summary>
    public bool AllowLocalPdfSources { get; init; } = true;

    /// <summary>
    /// Zásady přístupu ke zdrojům (lokální soubory, síť, limity velikostí a stahování).
    /// </summary>
    public NetReporter.Resources.ResourcePolicy? ResourcePolicy { get; init; }

    /// <summary>Vlastní resolver zdrojů.</summary>
    public NetReporter.Resources.IResourceResolver? ResourceResolver { get; init; }

    /// <summary>
    /// Katalog ikon.
    /// </summary>
    public NetReporter.Icons.IIconCatalog? Icons { get; init; }

    /// <summary>
    /// Rozlišení rastrového výstupu v DPI. Povolený rozsah je <see cref="MinImageDpi"/> až <see cref="MaxImageDpi"/>
    /// (validuje <see cref="RenderOptionsValidator.Validate"/>).
    /// </summary>
    public int ImageDpi { get; init; } = DefaultImageDpi;

    /// <summary>
    /// Kvalita rastrování obrázkového výstupu.
    /// </summary>
    public ImageQuality ImageQuality { get; init; } = ImageQuality.High;

    /// <summary>
    /// Doslovný text vodoznaku; nesmí obsahovat binding <c>{{...}}</c>.
    /// </summary>
    public string? Watermark { get; init; }

    /// <summary>Shoda PDF výstupu s PDF/A; platí jen pro PDF.</summary>
    public PdfConformance PdfConformance { get; init; }

    /// <summary>Přílohy vkládané do PDF výstupu.</summary>
    public IReadOnlyList<PdfAttachment>? Attachments { get; init; }

    /// <summary>
    /// Vložit vstupní data jako přílohu PDF (<see cref="RenderOptionsValidator.EmbeddedDataFileName"/>).
    /// </summary>
    public bool? EmbedData { get; init; }

    /// <summary>
    /// Vložit ISDOC doklad jako přílohu PDF.
    /// </summary>
    public bool? EmbedIsdoc { get; init; }

    /// <summary>
    /// Šifrování PDF heslem; platí jen pro PDF a nelze ho kombinovat s <see cref="PdfConformance"/>.
    /// Validuje <see cref="RenderOptionsValidator.Validate"/>.
    /// </summary>
    public PdfEncryption? Encryption { get; init; }
}
