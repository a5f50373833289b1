namespace NetReporter.Template.DataContract {
    /// <summary>
    /// Describes why a field's kind was chosen.
    /// </summary>
    public enum DataFieldKindSource {
        /// <summary>Derived from how the template uses the field.</summary>
        Usage,

        /// <summary>Derived from the field's format.</summary>
        Format,

        /// <summary>Derived from the field's name.</summary>
        Name,

        /// <summary>Fallback when nothing else applies.</summary>
        Default
    }
}
