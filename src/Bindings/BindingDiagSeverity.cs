/*
 * Severity scale for binding diagnostics, from informational notes up to errors.
 */
namespace NetReporter.Bindings {
    public enum BindingDiagSeverity {
        Info,
        Warning,
        Error
    }
}
