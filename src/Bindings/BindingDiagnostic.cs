/*
 * Records one binding problem found during a render, with its severity, message and JSON path; the
 * factory methods build error and warning records.
 */
namespace NetReporter.Bindings {
    public sealed record BindingDiagnostic(BindingDiagSeverity Severity, string Message, string JsonPath) {
        /// <summary>
        /// Only the three-argument Warning factory sets Code; every other instance keeps a null
        /// value despite the non-nullable type.
        /// </summary>
        public string Code { get; init; } = null!;

        public static BindingDiagnostic Error(string message, string jsonPath) {
            return new BindingDiagnostic(BindingDiagSeverity.Error, message, jsonPath);
        }

        public static BindingDiagnostic Warning(string message, string jsonPath) {
            return new BindingDiagnostic(BindingDiagSeverity.Warning, message, jsonPath);
        }

        public static BindingDiagnostic Warning(string message, string jsonPath, string code) {
            return new BindingDiagnostic(BindingDiagSeverity.Warning, message, jsonPath) {
                Code = code
            };
        }
    }
}
