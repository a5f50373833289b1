namespace NetReporter.Icons;

/// <summary>
/// Sealed record with value equality, so two glyphs match only when name, variant, edition, version
/// and shape all match.
/// </summary>
public sealed record IconGlyph(
    string Name,
    string Variant,
    string Edition,
    string Version,
    IconShape Shape);

/// <summary>
/// Glyph is nullable, so callers should check Status before using it.
/// </summary>
public sealed record IconLookup(
    IconLookupStatus Status,
    IconGlyph? Glyph,
    string Message);

/// <summary>
/// Drawable form of a glyph: the whole SVG document, its view box and the path data it draws.
/// </summary>
public sealed record IconShape(
    string Svg,
    string ViewBox,
    string PathData);
