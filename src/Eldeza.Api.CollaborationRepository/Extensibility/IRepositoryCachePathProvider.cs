namespace Eldeza.Api.CollaborationRepository.Extensibility;

/// <summary>
/// Provides the on-disk cache location for a working repository file.
/// </summary>
public interface IRepositoryCachePathProvider
{
    /// <summary>
    /// Full path to the directory where the cache for <paramref name="projectName"/> lives —
    /// this directory may be deleted entirely when an operation is retried,
    /// so nothing else may live there.
    /// </summary>
    string GetRepositoryDirectory(string projectName);

    /// <summary>
    /// Full path to the repository file inside <see cref="GetRepositoryDirectory"/>.
    /// </summary>
    string GetRepositoryFilePath(string projectName);
}
