/*
 * Defines a general severity scale and the string codes that identify each diagnostic condition
 * the library can report. Every code is the prefix NRP followed by a three-digit number, and the
 * numbers run from 001 to 046 without gaps or repeats. Diagnostics can carry these codes so that
 * hosts and tools can match a condition by code instead of by its message text.
 */
namespace NetReporter.Common {
    /// <summary>
    /// Same members in the same order as BindingDiagSeverity, so the underlying integer values of
    /// the two enums line up (Info 0, Warning 1, Error 2).
    /// </summary>
    public enum DiagnosticSeverity {
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// Because these are const fields, each value is compiled into any assembly that uses it.
    /// Changing a value therefore takes effect elsewhere only after those assemblies are rebuilt.
    /// </summary>
    public static class DiagnosticCodes {
        /// <summary>
        /// Every code keeps the fixed six-character form, for example NRP001 here and NRP046 at the
        /// end, so sorting the codes as strings also sorts them by number.
        /// </summary>
        public const string InvalidJson = "NRP001";
        public const string RootMustBeObject = "NRP002";
        public const string MissingVersion = "NRP003";
        public const string MissingPage = "NRP004";
        public const string MissingContentSection = "NRP005";
        public const string SectionMustBeObject = "NRP006";
        public const string SectionMissingRoot = "NRP007";
        public const string NodeMustBeObject = "NRP008";
        public const string NodeMissingType = "NRP009";
        public const string UnknownNodeType = "NRP010";
        public const string MissingRequiredProperty = "NRP011";
        public const string UnsupportedNodeProperty = "NRP012";
        public const string UnsupportedObjectProperty = "NRP013";
        public const string TypeMismatch = "NRP014";
        public const string InvalidEnumValue = "NRP015";
        public const string InvalidStringArrayItems = "NRP016";
        public const string InvalidNumberArrayItems = "NRP017";
        public const string ParagraphMissingSpans = "NRP018";
        public const string ParagraphEmptySpans = "NRP019";
        public const string MarginStyleConflict = "NRP020";
        public const string PaddingStyleConflict = "NRP021";
        public const string MissingTableCellForColumn = "NRP022";
        public const string InvalidPageDimensions = "NRP023";
        public const string InvalidDocumentMeta = "NRP024";
        public const string ChartSeriesOptionIgnored = "NRP025";
        public const string UnknownStyleRef = "NRP026";
        public const string MissingBaseStyle = "NRP027";
        public const string DuplicateTableColumnKey = "NRP028";
        public const string InvalidColor = "NRP029";
        public const string SpanLayoutStyleIgnored = "NRP030";
        public const string ConditionWithoutBinding = "NRP031";
        public const string InvalidSortBy = "NRP032";
        public const string InvalidPaymentData = "NRP033";
        public const string InvalidWatermark = "NRP034";
        /// <summary>
        /// From here through NRP038 the codes cover PDF output: ignored features, unavailable
        /// resources, attachments and PDF/A conformance.
        /// </summary>
        public const string PdfOnlyFeatureIgnored = "NRP035";
        public const string PdfResourceUnavailable = "NRP036";
        public const string PdfAttachmentNotAllowed = "NRP037";
        public const string PdfAConformanceAtRisk = "NRP038";
        public const string UnknownEmoji = "NRP039";
        public const string UnknownIcon = "NRP040";
        public const string IconVariantSubstituted = "NRP041";
        public const string IsdocUnavailable = "NRP042";
        public const string CSharpExpressionLimit = "NRP043";
        public const string ResourceUnavailable = "NRP044";
        public const string FontUnavailable = "NRP045";
        /// <summary>
        /// Highest number assigned so far; each code appears once, so reusing a number would make
        /// two conditions indistinguishable.
        /// </summary>
        public const string CSharpExpressionsUsed = "NRP046";
    }
}
