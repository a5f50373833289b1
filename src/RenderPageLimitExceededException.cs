namespace NetReporter;

/// <summary>
/// Render překročil bezpečnostní limit počtu stránek.
/// </summary>
public sealed class RenderPageLimitExceededException : InvalidOperationException
{
    /// <summary>Vytvoří výjimku pro překročený bezpečnostní limit stránek.</summary>
    /// <param name="maxPages">Limit, který způsobil chybu.</param>
    public RenderPageLimitExceededException(int maxPages) : base($"Render překročil limit {maxPages} stránek (RenderOptions.MaxPages). Šablona pravděpodobně obsahuje layout, který se nikdy neukončí, nebo dokument skutečně potřebuje vyšší limit.") =>
        MaxPages = maxPages;

    /// <summary>Bezpečnostní limit stránek, jehož překročení způsobilo chybu.</summary>
    public int MaxPages { get; }
}
