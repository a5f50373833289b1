namespace NetReporter.Template.DataContract {
    /// <summary>
    /// Intent of a data field, derived from explicit hints
    /// such as <c>$groupBy</c>, image/url/barcode node properties,
    /// or style/language properties.
    /// </summary>
    public enum DataFieldHint {
        /// <summary>
        /// None means no explicit hint applied, and the field's kind comes only from DataFieldKind.
        /// </summary>
        None,
        GroupKey,
        ImageSource,
        Url,
        Barcode,
        QrCode,
        StyleName,
        Language
    }
}
