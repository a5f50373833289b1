namespace NetReporter {
    /// <summary>
    /// Controls how image fragments in rendered output are encoded in SVG, WebP, PNG, and JPEG outputs.
    /// </summary>
    public enum ImageQuality {
        /// <summary>
        /// Members run from highest to lowest quality, so reordering them changes what each stored
        /// numeric value means.
        /// </summary>
        Best,
        VeryHigh,
        High,
        Medium,
        Low,
        VeryLow
    }

    public enum PdfAttachmentRelationship {
        Unspecified,
        Data,
        Source,
        Alternative,
        Supplement
    }

    /// <summary>
    /// The PdfA variants constrain the PDF output; diagnostic code NRP038 reports content that may
    /// break the requested conformance.
    /// </summary>
    public enum PdfConformance {
        None,
        PdfA2B,
        PdfA3B
    }

    /// <summary>
    /// The output format
    /// </summary>
    public enum RenderFormat {
        /// <summary>
        /// Html and Json return a single document through RenderAsync, while the image formats also
        /// have per-page methods.
        /// </summary>
        Pdf,
        Html,
        Json,
        Svg,
        Webp,
        Png,
        Jpeg
    }
}
