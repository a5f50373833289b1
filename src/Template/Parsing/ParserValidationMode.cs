namespace NetReporter.Template.Parsing {
    /// <summary>
    /// Strict validation (helps the designer).
    /// </summary>
    public enum ParserValidationMode {
        /// <summary>Emit diagnostics and return null when unknown properties, missing required properties, or type mismatches are detected.</summary>
        Strict,

        /// <summary>Accept legacy/unknown shapes for compatibility tests, still emitting diagnostics when the parser can do so safely.</summary>
        Compat
    }
}
