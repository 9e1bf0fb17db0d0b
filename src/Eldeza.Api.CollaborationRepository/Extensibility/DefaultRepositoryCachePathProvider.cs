/*
 * Builds cache paths under the system temp directory: a root folder named after the application's
 * assembly, one subfolder per project, and a file named after the project with the .repository
 * extension.
 */
using System.IO;
using System.Reflection;

namespace Eldeza.Api.CollaborationRepository.Extensibility;

/// <summary>
/// Финальный класс.
/// </summary>
internal sealed class DefaultRepositoryCachePathProvider : IRepositoryCachePathProvider
{
    private const string RepoCacheDirName = "RepoCache";
    private const string RepositoryFileExtension = ".repository";

    private readonly string _cacheRoot;

    /// <summary>
    /// Создает провайдер с базовой папкой кэшей: <c>%TEMP%\{assemblyName}\RepoCache</c>.
    /// </summary>
    public DefaultRepositoryCachePathProvider()
    {
        // GetEntryAssembly can return null, so the executing assembly is used instead. A null name
        // becomes an empty string, which Path.Combine skips, giving <temp>\RepoCache.
        string assemblyName = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name ?? string.Empty;

        _cacheRoot = Path.Combine(Path.GetTempPath(), assemblyName, RepoCacheDirName);
    }

    /// <inheritdoc/>
    public string GetRepositoryDirectory(string projectName)
    {
        Guard.ThrowIf.Argument.IsNull(projectName, nameof(projectName));

        // For example, project "Alpha" with assembly "App" gives <temp>\App\RepoCache\Alpha.
        return Path.Combine(_cacheRoot, projectName);
    }

    /// <inheritdoc/>
    public string GetRepositoryFilePath(string projectName)
    {
        Guard.ThrowIf.Argument.IsNull(projectName, nameof(projectName));

        // For project "Alpha" this gives <temp>\App\RepoCache\Alpha\Alpha.repository, reusing the
        // directory method so that both paths stay consistent.
        return Path.Combine(GetRepositoryDirectory(projectName), projectName + RepositoryFileExtension);
    }
}
