// Stand-in for the report engine, which this code does not hold (template parser, layout and
// drawing). It lets the library's own code run: it takes RenderOptions (Format, MaxPages,
// ImageDpi, OnBindingDiagnostics, MaxBindingDiagnostics), checks them with RenderOptionsValidator,
// reports every step to the IReportPipelineObserver, reads the template and data as JSON, binds
// "{{path}}" in each "text" property of the template to the data and draws those lines with
// SkiaSharp onto A4 pages. It leaves out the template's own structure (sections, nodes, styles,
// tables, images), every other option (watermark, PDF/A, attachments, encryption, image quality)
// and the icon catalog and resource resolver: those are the engine's.
namespace NetReporter;

using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using NetReporter.Bindings;
using NetReporter.Common;
using NetReporter.Runtime.Abstractions;
using SkiaSharp;

/// <summary>
/// Zástupný renderer: řádky textu šablony s navázanými daty na stránkách A4.
/// </summary>
public sealed class ReportRenderer : IReportRenderer
{
    private const float PageWidth = 595;
    private const float PageHeight = 842;
    private const float Margin = 40;
    private const float FontSize = 12;
    private const float LineHeight = 16;
    private const int LinesPerPage = (int)((PageHeight - 2 * Margin) / LineHeight);

    private static readonly Regex Binding = new(@"\{\{(.*?)\}\}");

    /// <inheritdoc />
    public async Task<Stream> RenderAsync(Stream templateStream, Stream dataStream, CancellationToken cancellationToken = default) =>
        new MemoryStream((await RenderCoreAsync(templateStream, dataStream, null, null, null, cancellationToken))[0]);

    /// <inheritdoc />
    public async Task<Stream> RenderAsync(Stream templateStream, Stream dataStream, RenderOptions options, CancellationToken cancellationToken = default) =>
        new MemoryStream((await RenderCoreAsync(templateStream, dataStream, null, options, null, cancellationToken))[0]);

    /// <inheritdoc />
    public async Task<Stream> RenderAsync(Stream templateStream, Stream dataStream, IReportPipelineObserver observer, CancellationToken cancellationToken = default) =>
        new MemoryStream((await RenderCoreAsync(templateStream, dataStream, observer, null, null, cancellationToken))[0]);

    /// <inheritdoc />
    public async Task<Stream> RenderAsync(Stream templateStream, Stream dataStream, IReportPipelineObserver observer, RenderOptions options, CancellationToken cancellationToken = default) =>
        new MemoryStream((await RenderCoreAsync(templateStream, dataStream, observer, options, null, cancellationToken))[0]);

    /// <inheritdoc />
    public async Task<IReadOnlyList<string>> RenderSvgPagesAsync(Stream templateStream, Stream dataStream, RenderOptions? options = null, CancellationToken cancellationToken = default) =>
        (await RenderCoreAsync(templateStream, dataStream, null, options, RenderFormat.Svg, cancellationToken)).Select(Encoding.UTF8.GetString).ToList();

    /// <inheritdoc />
    public async Task<IReadOnlyList<string>> RenderSvgPagesAsync(Stream templateStream, Stream dataStream, IReportPipelineObserver observer, RenderOptions? options = null, CancellationToken cancellationToken = default) =>
        (await RenderCoreAsync(templateStream, dataStream, observer, options, RenderFormat.Svg, cancellationToken)).Select(Encoding.UTF8.GetString).ToList();

    /// <inheritdoc />
    public Task<IReadOnlyList<byte[]>> RenderWebpPagesAsync(Stream templateStream, Stream dataStream, RenderOptions? options = null, CancellationToken cancellationToken = default) =>
        RenderCoreAsync(templateStream, dataStream, null, options, RenderFormat.Webp, cancellationToken);

    /// <inheritdoc />
    public Task<IReadOnlyList<byte[]>> RenderWebpPagesAsync(Stream templateStream, Stream dataStream, IReportPipelineObserver observer, RenderOptions? options = null, CancellationToken cancellationToken = default) =>
        RenderCoreAsync(templateStream, dataStream, observer, options, RenderFormat.Webp, cancellationToken);

    /// <inheritdoc />
    public Task<IReadOnlyList<byte[]>> RenderPngPagesAsync(Stream templateStream, Stream dataStream, RenderOptions? options = null, CancellationToken cancellationToken = default) =>
        RenderCoreAsync(templateStream, dataStream, null, options, RenderFormat.Png, cancellationToken);

    /// <inheritdoc />
    public Task<IReadOnlyList<byte[]>> RenderPngPagesAsync(Stream templateStream, Stream dataStream, IReportPipelineObserver observer, RenderOptions? options = null, CancellationToken cancellationToken = default) =>
        RenderCoreAsync(templateStream, dataStream, observer, options, RenderFormat.Png, cancellationToken);

    /// <inheritdoc />
    public Task<IReadOnlyList<byte[]>> RenderJpegPagesAsync(Stream templateStream, Stream dataStream, RenderOptions? options = null, CancellationToken cancellationToken = default) =>
        RenderCoreAsync(templateStream, dataStream, null, options, RenderFormat.Jpeg, cancellationToken);

    /// <inheritdoc />
    public Task<IReadOnlyList<byte[]>> RenderJpegPagesAsync(Stream templateStream, Stream dataStream, IReportPipelineObserver observer, RenderOptions? options = null, CancellationToken cancellationToken = default) =>
        RenderCoreAsync(templateStream, dataStream, observer, options, RenderFormat.Jpeg, cancellationToken);

    /// <summary>
    /// Společná cesta všech přetížení.
    /// </summary>
    /// <param name="pageFormat">Formát stránkové metody (jeden dokument na stránku); <c>null</c> = jeden dokument ve formátu voleb.</param>
    private static async Task<IReadOnlyList<byte[]>> RenderCoreAsync(
        Stream templateStream,
        Stream dataStream,
        IReportPipelineObserver? observer,
        RenderOptions? options,
        RenderFormat? pageFormat,
        CancellationToken cancellationToken)
    {
        options ??= new RenderOptions();
        var format = pageFormat ?? options.Format;
        var context = new ReportPipelineContext(format, options);
        try
        {
            observer?.OnPipelineStarted(context);
            RenderOptionsValidator.Validate(options, format);
            cancellationToken.ThrowIfCancellationRequested();

            observer?.OnParseStarted(context);
            List<Diagnostic> diagnostics = new();
            using var template = await ParseTemplateAsync(templateStream, diagnostics, cancellationToken);
            using var data = await JsonDocument.ParseAsync(dataStream, default, cancellationToken);
            observer?.OnParseCompleted(context, new ParseCompletedContext(diagnostics));
            var errors = diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error).ToList();
            if (errors.Count > 0)
            {
                throw new ArgumentException($"Šablona obsahuje chyby: {string.Join("; ", errors.Select(e => $"{e.Code} {e.Message}"))}", nameof(templateStream));
            }

            cancellationToken.ThrowIfCancellationRequested();
            observer?.OnRenderStarted(context);
            List<BindingDiagnostic> bindingDiagnostics = new();
            var lines = Bind(template!.RootElement, data.RootElement, bindingDiagnostics);
            if (options.OnBindingDiagnostics is { } callback)
            {
                var delivered = Math.Clamp(options.MaxBindingDiagnostics, 0, bindingDiagnostics.Count);
                callback(bindingDiagnostics.Take(delivered).ToList(), bindingDiagnostics.Count - delivered);
            }

            List<string[]> pages = lines.Count == 0 ? [[]] : lines.Chunk(LinesPerPage).ToList();
            if (pages.Count > options.MaxPages)
            {
                throw new RenderPageLimitExceededException(options.MaxPages);
            }

            cancellationToken.ThrowIfCancellationRequested();
            IReadOnlyList<byte[]> documents = pageFormat is null
                ? [Write(format, pages, options.ImageDpi)]
                : pages.Select(page => Write(format, [page], options.ImageDpi)).ToList();
            observer?.OnRenderCompleted(context, new RenderCompletedContext(pages.Count));
            return documents;
        }
        catch (Exception exception)
        {
            var category = exception switch
            {
                OperationCanceledException => PipelineErrorCategory.Cancelled,
                ArgumentException => PipelineErrorCategory.Validation,
                _ => PipelineErrorCategory.Runtime,
            };
            observer?.OnError(context, new PipelineError(category, exception));
            throw;
        }
    }

    private static async Task<JsonDocument?> ParseTemplateAsync(Stream templateStream, List<Diagnostic> diagnostics, CancellationToken cancellationToken)
    {
        try
        {
            var template = await JsonDocument.ParseAsync(templateStream, default, cancellationToken);
            if (template.RootElement.ValueKind != JsonValueKind.Object)
            {
                diagnostics.Add(new Diagnostic(DiagnosticSeverity.Error, "Kořen šablony musí být objekt.", "$", Code: DiagnosticCodes.RootMustBeObject));
            }

            return template;
        }
        catch (JsonException exception)
        {
            diagnostics.Add(new Diagnostic(DiagnosticSeverity.Error, $"Šablona není platný JSON: {exception.Message}", "$", Code: DiagnosticCodes.InvalidJson));
            return null;
        }
    }

    /// <summary>
    /// Každá řetězcová vlastnost "text" šablony v pořadí dokumentu je jeden řádek s navázanými hodnotami dat.
    /// </summary>
    private static List<string> Bind(JsonElement template, JsonElement data, List<BindingDiagnostic> diagnostics)
    {
        List<string> lines = new();
        Collect(template, "$");
        return lines;

        void Collect(JsonElement element, string path)
        {
            if (element.ValueKind == JsonValueKind.Object)
            {
                foreach (var property in element.EnumerateObject())
                {
                    var propertyPath = path + "." + property.Name;
                    if (property.Name == "text" && property.Value.ValueKind == JsonValueKind.String)
                    {
                        lines.Add(Binding.Replace(property.Value.GetString()!, match => Resolve(data, match.Groups[1].Value.Trim(), propertyPath, diagnostics)));
                    }
                    else
                    {
                        Collect(property.Value, propertyPath);
                    }
                }
            }
            else if (element.ValueKind == JsonValueKind.Array)
            {
                var index = 0;
                foreach (var item in element.EnumerateArray())
                {
                    Collect(item, $"{path}[{index++}]");
                }
            }
        }
    }

    private static string Resolve(JsonElement data, string path, string textPath, List<BindingDiagnostic> diagnostics)
    {
        var value = data;
        foreach (var segment in path.Split('.'))
        {
            if (value.ValueKind == JsonValueKind.Object && value.TryGetProperty(segment, out var property))
            {
                value = property;
            }
            else if (value.ValueKind == JsonValueKind.Array && int.TryParse(segment, NumberStyles.None, CultureInfo.InvariantCulture, out var index) && index < value.GetArrayLength())
            {
                value = value[index];
            }
            else
            {
                diagnostics.Add(BindingDiagnostic.Warning($"Data neobsahují hodnotu '{path}'.", textPath));
                return string.Empty;
            }
        }

        return value.ValueKind == JsonValueKind.String ? value.GetString()! : value.GetRawText();
    }

    /// <summary>
    /// Zapíše stránky jako jeden dokument; obrazové formáty kladou stránky pod sebe.
    /// </summary>
    private static byte[] Write(RenderFormat format, IReadOnlyList<string[]> pages, int dpi)
    {
        switch (format)
        {
            case RenderFormat.Html:
                var html = new StringBuilder("<!DOCTYPE html>\n<html>\n<head><meta charset=\"utf-8\"><title>Report</title></head>\n<body>\n");
                foreach (var page in pages)
                {
                    html.Append("<section>\n");
                    foreach (var line in page)
                    {
                        html.Append("<p>").Append(WebUtility.HtmlEncode(line)).Append("</p>\n");
                    }

                    html.Append("</section>\n");
                }

                return Encoding.UTF8.GetBytes(html.Append("</body>\n</html>\n").ToString());
            case RenderFormat.Json:
                return JsonSerializer.SerializeToUtf8Bytes(
                    new { pages = pages.Select(page => new { lines = page }) },
                    new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        }

        using var output = new MemoryStream();
        using var font = new SKFont(SKTypeface.Default, FontSize);
        using var paint = new SKPaint { Color = SKColors.Black, IsAntialias = true };
        void Draw(SKCanvas canvas, string[] page, float top)
        {
            for (var i = 0; i < page.Length; i++)
            {
                canvas.DrawText(page[i], Margin, top + Margin + FontSize + i * LineHeight, SKTextAlign.Left, font, paint);
            }
        }

        if (format == RenderFormat.Pdf)
        {
            using var document = SKDocument.CreatePdf(output);
            foreach (var page in pages)
            {
                Draw(document.BeginPage(PageWidth, PageHeight), page, 0);
                document.EndPage();
            }

            document.Close();
        }
        else if (format == RenderFormat.Svg)
        {
            using (var canvas = SKSvgCanvas.Create(SKRect.Create(PageWidth, PageHeight * pages.Count), output))
            {
                for (var i = 0; i < pages.Count; i++)
                {
                    Draw(canvas, pages[i], i * PageHeight);
                }
            }
        }
        else
        {
            var scale = dpi / 72f;
            using var surface = SKSurface.Create(new SKImageInfo((int)Math.Round(PageWidth * scale), (int)Math.Round(PageHeight * pages.Count * scale)));
            surface.Canvas.Clear(SKColors.White);
            surface.Canvas.Scale(scale);
            for (var i = 0; i < pages.Count; i++)
            {
                Draw(surface.Canvas, pages[i], i * PageHeight);
            }

            using var image = surface.Snapshot();
            var encoding = format switch
            {
                RenderFormat.Png => SKEncodedImageFormat.Png,
                RenderFormat.Jpeg => SKEncodedImageFormat.Jpeg,
                _ => SKEncodedImageFormat.Webp,
            };
            using var encoded = image.Encode(encoding, 90);
            encoded.SaveTo(output);
        }

        return output.ToArray();
    }
}
