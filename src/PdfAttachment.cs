namespace NetReporter;

/// <summary>
/// Příloha vkládaná do PDF výstupu.
/// </summary>
public sealed record PdfAttachment
{
    /// <summary>Název souboru přílohy, který vidí uživatel.</summary>
    public required string FileName { get; init; }

    /// <summary>Obsah souboru přílohy.</summary>
    public required ReadOnlyMemory<byte> Content { get; init; }

    /// <summary>MIME typ souboru ('application/pdf', 'text/plain').</summary>
    public string? MimeType { get; init; }

    /// <summary>Popis přílohy.</summary>
    public string? Description { get; init; }

    /// <summary>Vztah přílohy k dokumentu (PDF Associated Files).</summary>
    public PdfAttachmentRelationship Relationship { get; init; }
}
