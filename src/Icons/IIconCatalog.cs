/*
 * Looks up icons by name, optional variant and version, and renders emoji as SVG markup.
 */
namespace NetReporter.Icons {
    public interface IIconCatalog {
        IconLookup FindIcon(string name, string? variant = null, string? version = null);
        bool TryGetEmojiSvg(string emoji, out string svg);
    }

    public enum IconLookupStatus {
        Found,
        Substituted,
        NotFound
    }
}
