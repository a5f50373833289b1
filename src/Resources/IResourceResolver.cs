namespace NetReporter.Resources {
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>Host extension point for resolving non-inline resources.</summary>
    public interface IResourceResolver {
        /// <summary>Return a result for a reference this resolver owns, or NotHandled for the next step.</summary>
        ValueTask<ResourceResult> ResolveAsync(string reference, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Content carries the bytes for Success and Error the message for Failed.
    /// </summary>
    public sealed record ResourceResult(ResourceStatus Status, byte[]? Content = null, string? Error = null);

    /// <summary>
    /// Deny blocks all local file reads. AllowedDirectories permits only the configured roots.
    /// </summary>
    public enum LocalFileAccess {
        Any,
        AllowedDirectories,
        Deny
    }

    /// <summary>
    /// PublicOnly keeps remote fetches away from non-public hosts. AllowedHosts restricts fetches
    /// to a configured list.
    /// </summary>
    public enum RemoteAccess {
        Any,
        PublicOnly,
        AllowedHosts,
        Deny
    }

    public enum ResourceKind {
        Image,
        Pdf,
        Font
    }

    /// <summary>
    /// NotHandled passes the reference on to the next resolver. Failed stops resolution for that
    /// reference and reports it, for example as NRP044 or NRP045.
    /// </summary>
    public enum ResourceStatus {
        NotHandled,
        Success,
        Failed
    }
}
