namespace NetReporter.Template.DataContract;

/// <summary>
/// Kontrakt dat šablony: cesty, které šablona čte, jako strom polí od kořene.
/// </summary>
/// <param name="TemplateName">Název šablony do titulku schématu; bez názvu zůstane titulek „Data šablony“.</param>
/// <param name="Root">Kořenové pole dat.</param>
public sealed record TemplateDataContract(string? TemplateName, DataField Root)
{
    /// <summary>Zapíše kontrakt jako JSON Schema (draft 2020-12).</summary>
    /// <param name="indented">Formátovat výstup s odsazením.</param>
    /// <returns>Text JSON Schema.</returns>
    public string ToJsonSchema(bool indented = true) => DataContractJsonSchemaWriter.Write(this, indented);
}

/// <summary>
/// Pole dat, které šablona používá.
/// </summary>
/// <param name="Name">Název pole (vlastnost objektu).</param>
/// <param name="Kind">Odvozený druh hodnoty.</param>
public sealed record DataField(string Name, DataFieldKind Kind)
{
    /// <summary>Podle čeho byl druh určen.</summary>
    public DataFieldKindSource KindSource { get; init; }

    /// <summary>Záměr pole podle explicitních nápověd šablony.</summary>
    public DataFieldHint Hint { get; init; }

    /// <summary>Formát, se kterým šablona hodnotu vypisuje.</summary>
    public string? Format { get; init; }

    /// <summary>Vlastnosti objektu (<see cref="DataFieldKind.Object"/>).</summary>
    public IReadOnlyList<DataField> Properties { get; init; } = [];

    /// <summary>Položka pole (<see cref="DataFieldKind.Array"/>); <c>null</c>, pokud druh položek není známý.</summary>
    public DataField? Items { get; init; }

    /// <summary>Místa v šabloně, kde je pole použito.</summary>
    public IReadOnlyList<string> UsedAt { get; init; } = [];

    /// <summary>Hodnoty, se kterými šablona pole porovnává.</summary>
    public IReadOnlyList<string> ExampleValues { get; init; } = [];
}
