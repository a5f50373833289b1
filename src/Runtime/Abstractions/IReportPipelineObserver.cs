/*
 * Defines callbacks a host can implement to follow a render through pipeline start, parsing,
 * rendering and failure, plus the records passed to those callbacks. Every callback receives the
 * context that carries the effective format and options.
 */
namespace NetReporter.Runtime.Abstractions {
    using System;
    using System.Collections.Generic;
    using NetReporter.Common;

    public interface IReportPipelineObserver {
        void OnPipelineStarted(ReportPipelineContext context);
        void OnParseStarted(ReportPipelineContext context);
        void OnParseCompleted(ReportPipelineContext context, ParseCompletedContext result);
        void OnRenderStarted(ReportPipelineContext context);
        void OnRenderCompleted(ReportPipelineContext context, RenderCompletedContext result);
        void OnError(ReportPipelineContext context, PipelineError error);
    }

    /// <summary>
    /// Format is the render's effective format, which the page methods fix whatever Options.Format says.
    /// </summary>
    public sealed record ReportPipelineContext(RenderFormat Format, RenderOptions Options);

    /// <summary>
    /// Carries the parse diagnostics as the general Diagnostic type rather than BindingDiagnostic.
    /// </summary>
    public sealed record ParseCompletedContext(IReadOnlyList<Diagnostic> Diagnostics);

    public sealed record RenderCompletedContext(int PageCount);

    public sealed record PipelineError(PipelineErrorCategory Category, Exception Exception);

    /// <summary>
    /// Unknown is the first member, so it is also the enum's default value.
    /// </summary>
    public enum PipelineErrorCategory {
        Unknown,
        Cancelled,
        Validation,
        Runtime,
        Infrastructure
    }
}
