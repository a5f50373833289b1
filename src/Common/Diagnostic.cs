/*
 * Holds one diagnostic: severity, message and JSON path, with optional node id and code.
 */
namespace NetReporter.Common;

public sealed record Diagnostic(
    DiagnosticSeverity Severity,
    string Message,
    string JsonPath,
    string? NodeId = null,
    string? Code = null);
