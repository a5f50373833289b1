namespace NetReporter;

/// <summary>
/// Výsledek skládání ISDOC dokladu ze šablony: XML dokladu, diagnostiky šablony a diagnostiky bindingů.
/// </summary>
public sealed record TemplateIsdocResult(
    bool IsComposed,
    string? FileName,
    byte[]? Content,
    string? Error,
    IReadOnlyList<Common.Diagnostic> TemplateDiagnostics,
    IReadOnlyList<Bindings.BindingDiagnostic> BindingDiagnostics)
{
    /// <summary>Kolik dalších binding diagnostik vypadlo z ohraničeného seznamu (<c>RenderOptions.MaxBindingDiagnostics</c>).</summary>
    public int OmittedBindingDiagnostics { get; init; }

    /// <summary>ISDOC jako XML text (bez BOM); <c>null</c>, pokud obsah chybí.</summary>
    public string? Xml => Content is null ? null : System.Text.Encoding.UTF8.GetString(Content).TrimStart('\uFEFF');
}
