namespace NetReporter;

/// <summary>
/// Šifrování PDF výstupu heslem: jeho nastavení patří do <c>RenderOptions.Encryption</c>. Šifrování nelze kombinovat s PDF/A.
/// </summary>
public sealed class PdfEncryption
{
    /// <summary>Heslo pro otevření dokumentu. <c>null</c> = dokument se otevře bez hesla, ale s omezeními nastavenými heslem vlastníka.</summary>
    public string? UserPassword { get; init; }

    /// <summary>Heslo vlastníka (plná práva; bez něj jsou omezení vynucena). Povinné a různé od <see cref="UserPassword"/>.</summary>
    public required string OwnerPassword { get; init; }

    /// <summary>Povolit tisk. Výchozí hodnota: <c>true</c>.</summary>
    public bool AllowPrinting { get; init; } = true;

    /// <summary>Povolit kopírování a extrakci obsahu. Výchozí hodnota: <c>true</c>.</summary>
    public bool AllowContentExtraction { get; init; } = true;

    /// <summary>Povolit vyplňování formulářů (formulářová pole). Výchozí hodnota: <c>true</c>.</summary>
    public bool AllowFillingForms { get; init; } = true;

    /// <summary>Povolit změny dokumentu. Výchozí hodnota: <c>false</c>.</summary>
    public bool AllowModification { get; init; }

    /// <summary>Povolit anotace. Výchozí hodnota: <c>false</c>.</summary>
    public bool AllowAnnotation { get; init; }

    /// <summary>Povolit vkládání, mazání a otáčení stránek. Výchozí hodnota: <c>false</c>.</summary>
    public bool AllowAssembly { get; init; }

    /// <summary>Šifrovat metadata dokumentu. Výchozí hodnota: <c>true</c>.</summary>
    public bool EncryptMetadata { get; init; } = true;

    /// <inheritdoc />
    public override string ToString() =>
        $"PdfEncryption {{ UserPassword = {(UserPassword is null ? "none" : "***")}, OwnerPassword = ***, " +
        $"AllowPrinting = {AllowPrinting}, AllowContentExtraction = {AllowContentExtraction}, " +
        $"AllowFillingForms = {AllowFillingForms}, AllowModification = {AllowModification}, " +
        $"AllowAnnotation = {AllowAnnotation}, AllowAssembly = {AllowAssembly}, EncryptMetadata = {EncryptMetadata} }}";
}
