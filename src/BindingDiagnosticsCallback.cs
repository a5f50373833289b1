namespace NetReporter {
    using System.Collections.Generic;
    using NetReporter.Bindings;

    /// <summary>
    /// Receives the binding diagnostics captured during a render;
    /// <paramref name="omittedCount"/> carries the number of diagnostics that were not delivered.
    /// </summary>
    public delegate void BindingDiagnosticsCallback(IReadOnlyList<BindingDiagnostic> diagnostics, int omittedCount);
}
