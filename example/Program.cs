// Renders a template with its data through ReportRenderer:
// dotnet run --project example -- <template.json> <data.json> <format> <output>
using NetReporter;
using NetReporter.Runtime.Abstractions;

// Both the argument count and the format are checked before any file is opened; ignoreCase lets
// "pdf" and "PDF" both pick RenderFormat.Pdf.
if (args.Length != 4 || !Enum.TryParse<RenderFormat>(args[2], ignoreCase: true, out var format))
{
    // The usage line is built from Enum.GetNames, so it always lists every RenderFormat member,
    // joined by "|"; exit code 1 marks bad arguments.
    Console.Error.WriteLine($"usage: <template.json> <data.json> <{string.Join("|", Enum.GetNames<RenderFormat>())}> <output>");
    return 1;
}

var options = new RenderOptions
{
    Format = format,
    OnBindingDiagnostics = (diagnostics, omittedCount) =>
    {
        foreach (var diagnostic in diagnostics)
        {
            Console.WriteLine($"binding {diagnostic.Severity} at {diagnostic.JsonPath}: {diagnostic.Message}");
        }

        // The renderer passes the count of diagnostics it held back, and this line is printed on
        // each call, also when that count is zero.
        Console.WriteLine($"binding diagnostics left out: {omittedCount}");
    },
};
var renderer = new ReportRenderer();
var observer = new ConsoleObserver();
var output = args[3];
try
{
    await using var template = File.OpenRead(args[0]);
    await using var data = File.OpenRead(args[1]);
    // Pdf, Html and Json come back as one stream from RenderAsync, which takes the format from
    // options; the other formats go through a per-page method that returns one document per page.
    if (format is RenderFormat.Pdf or RenderFormat.Html or RenderFormat.Json)
    {
        await using var document = await renderer.RenderAsync(template, data, observer, options);
        await using var file = File.Create(output);
        await document.CopyToAsync(file);
        Console.WriteLine($"wrote {output}");
        return 0;
    }

    // SVG pages arrive as strings and are encoded to UTF-8 so that every arm yields byte arrays;
    // the discard arm handles Jpeg.
    IReadOnlyList<byte[]> pages = format switch
    {
        RenderFormat.Svg => (await renderer.RenderSvgPagesAsync(template, data, observer, options)).Select(System.Text.Encoding.UTF8.GetBytes).ToList(),
        RenderFormat.Webp => await renderer.RenderWebpPagesAsync(template, data, observer, options),
        RenderFormat.Png => await renderer.RenderPngPagesAsync(template, data, observer, options),
        _ => await renderer.RenderJpegPagesAsync(template, data, observer, options),
    };
    for (var i = 0; i < pages.Count; i++)
    {
        // Each page gets its number before the extension: output "out/report.png" with two pages
        // gives "out/report-1.png" and "out/report-2.png"; ?? "" covers a directory name of null.
        var path = Path.Combine(Path.GetDirectoryName(output) ?? "", $"{Path.GetFileNameWithoutExtension(output)}-{i + 1}{Path.GetExtension(output)}");
        await File.WriteAllBytesAsync(path, pages[i]);
        Console.WriteLine($"wrote {path}");
    }

    return 0;
}
catch (Exception exception) when (exception is ArgumentException or RenderPageLimitExceededException)
{
    // ArgumentOutOfRangeException derives from ArgumentException, so range errors land here too;
    // any other exception is left to propagate.
    Console.Error.WriteLine($"render refused: {exception.Message}");
    return 1;
}

/// <summary>Prints each step of the render pipeline.</summary>
internal sealed class ConsoleObserver : IReportPipelineObserver
{
    public void OnPipelineStarted(ReportPipelineContext context) => Console.WriteLine($"pipeline started: {context.Format}");

    public void OnParseStarted(ReportPipelineContext context) => Console.WriteLine("parse started");

    public void OnParseCompleted(ReportPipelineContext context, ParseCompletedContext result)
    {
        Console.WriteLine($"parse completed: {result.Diagnostics.Count} diagnostics");
        foreach (var diagnostic in result.Diagnostics)
        {
            Console.WriteLine($"  {diagnostic.Severity} {diagnostic.Code} at {diagnostic.JsonPath}: {diagnostic.Message}");
        }
    }

    public void OnRenderStarted(ReportPipelineContext context) => Console.WriteLine("render started");

    public void OnRenderCompleted(ReportPipelineContext context, RenderCompletedContext result) => Console.WriteLine($"render completed: {result.PageCount} pages");

    public void OnError(ReportPipelineContext context, PipelineError error) => Console.WriteLine($"pipeline error ({error.Category}): {error.Exception.Message}");
}
