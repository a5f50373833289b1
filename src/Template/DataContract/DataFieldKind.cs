namespace NetReporter.Template.DataContract {
    /// <summary>
    /// Inferred data kind for a path referenced by the template.
    /// </summary>
    public enum DataFieldKind {
        /// <summary>
        /// Integer is narrower than Number, and Date is narrower than DateTime. Unknown is used
        /// when neither usage nor format decides the kind.
        /// </summary>
        Unknown,
        Object,
        Array,
        String,
        Number,
        Integer,
        Boolean,
        Date,
        DateTime
    }
}
