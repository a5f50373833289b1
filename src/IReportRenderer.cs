namespace NetReporter {
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using NetReporter.Runtime.Abstractions;

    /// <summary>
    /// Every overload takes the template and data as separate streams. Default options apply
    /// wherever options are omitted or passed as null.
    /// </summary>
    public interface IReportRenderer {
        /// <summary>Render a report using default options.</summary>
        Task<Stream> RenderAsync(Stream templateStream, Stream dataStream, CancellationToken cancellationToken = default);

        /// <summary>Render a report with explicit options.</summary>
        Task<Stream> RenderAsync(Stream templateStream, Stream dataStream, RenderOptions options, CancellationToken cancellationToken = default);

        /// <summary>Render a report with a pipeline observer.</summary>
        Task<Stream> RenderAsync(Stream templateStream, Stream dataStream, IReportPipelineObserver observer, CancellationToken cancellationToken = default);

        /// <summary>Render a report with a pipeline observer and explicit options.</summary>
        Task<Stream> RenderAsync(
            Stream templateStream,
            Stream dataStream,
            IReportPipelineObserver observer,
            RenderOptions options,
            CancellationToken cancellationToken = default);

        /// <summary>Render a report to one standalone SVG document per page using default options.</summary>
        Task<IReadOnlyList<string>> RenderSvgPagesAsync(Stream templateStream, Stream dataStream, RenderOptions? options = null, CancellationToken cancellationToken = default);

        /// <summary>Render a report to one standalone SVG document per page with a pipeline observer.</summary>
        Task<IReadOnlyList<string>> RenderSvgPagesAsync(
            Stream templateStream,
            Stream dataStream,
            IReportPipelineObserver observer,
            RenderOptions? options = null,
            CancellationToken cancellationToken = default);

        /// <summary>Render a report to one WebP document per page using default options.</summary>
        Task<IReadOnlyList<byte[]>> RenderWebpPagesAsync(Stream templateStream, Stream dataStream, RenderOptions? options = null, CancellationToken cancellationToken = default);

        /// <summary>Render a report to one WebP document per page with a pipeline observer.</summary>
        Task<IReadOnlyList<byte[]>> RenderWebpPagesAsync(
            Stream templateStream,
            Stream dataStream,
            IReportPipelineObserver observer,
            RenderOptions? options = null,
            CancellationToken cancellationToken = default);

        /// <summary>Render a report to one PNG document per page using default options.</summary>
        Task<IReadOnlyList<byte[]>> RenderPngPagesAsync(Stream templateStream, Stream dataStream, RenderOptions? options = null, CancellationToken cancellationToken = default);

        /// <summary>Render a report to one PNG document per page with a pipeline observer.</summary>
        Task<IReadOnlyList<byte[]>> RenderPngPagesAsync(
            Stream templateStream,
            Stream dataStream,
            IReportPipelineObserver observer,
            RenderOptions? options = null,
            CancellationToken cancellationToken = default);

        /// <summary>Render a report to one JPEG document per page using default options.</summary>
        Task<IReadOnlyList<byte[]>> RenderJpegPagesAsync(Stream templateStream, Stream dataStream, RenderOptions? options = null, CancellationToken cancellationToken = default);

        /// <summary>Render a report to one JPEG document per page with a pipeline observer.</summary>
        Task<IReadOnlyList<byte[]>> RenderJpegPagesAsync(
            Stream templateStream,
            Stream dataStream,
            IReportPipelineObserver observer,
            RenderOptions? options = null,
            CancellationToken cancellationToken = default);
    }
}
