namespace NetReporter.Runtime.Abstractions {
    /// <summary>
    /// A successful run raises the callbacks in order: pipeline, parse start, parse end, render
    /// start, render end. OnError may replace any later step.
    /// </summary>
    public interface IReportPipelineObserver {
        void OnPipelineStarted(ReportPipelineContext context);
        void OnParseStarted(ReportPipelineContext context);
        void OnParseCompleted(ReportPipelineContext context, ParseCompletedContext result);
        void OnRenderStarted(ReportPipelineContext context);
        void OnRenderCompleted(ReportPipelineContext context, RenderCompletedContext result);
        void OnError(ReportPipelineContext context, PipelineError error);
    }

    /// <summary>
    /// Cancelled separates a cancelled token from a real failure, so hosts can tell the two apart
    /// when classifying errors.
    /// </summary>
    public enum PipelineErrorCategory {
        Unknown,
        Cancelled,
        Validation,
        Runtime,
        Infrastructure
    }
}
