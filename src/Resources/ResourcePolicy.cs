namespace NetReporter.Resources {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Access rules for non-inline resources. The defaults pass
    /// <see cref="RenderOptionsValidator.ValidateResourcePolicy"/>.
    /// </summary>
    public sealed class ResourcePolicy {
        public LocalFileAccess LocalFiles { get; init; }
        public RemoteAccess Remote { get; init; }

        /// <summary>Absolute roots that local reads may use when LocalFiles is AllowedDirectories.</summary>
        public IReadOnlyList<string> AllowedDirectories { get; init; } = [];

        /// <summary>Host names, "*.domain" patterns or IP addresses that fetches may use when Remote is AllowedHosts.</summary>
        public IReadOnlyList<string> AllowedHosts { get; init; } = [];

        public ResourceLimits Limits { get; init; } = new();
    }

    /// <summary>
    /// Size, time and count limits for resources. A MaxFontBytes of 0 disables custom fonts.
    /// </summary>
    public sealed class ResourceLimits {
        public long MaxImageBytes { get; init; } = 20 * 1024 * 1024;
        public long MaxPdfBytes { get; init; } = 50 * 1024 * 1024;
        public long MaxFontBytes { get; init; } = 10 * 1024 * 1024;
        public long MaxImagePixels { get; init; } = 100_000_000;
        public TimeSpan DownloadTimeout { get; init; } = TimeSpan.FromSeconds(30);
        public int MaxRemoteDownloadsPerRender { get; init; } = 100;
        public long MaxRemoteBytesPerRender { get; init; } = 200 * 1024 * 1024;
    }
}
