/*
 * Hands out unique .dwg file paths inside a fixed folder under the system temp directory. Each
 * path is wrapped in an ExportTemporaryFile that shares this instance's exception logger.
 * Reserving only builds a path; no file is created here.
 */
using System;
using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Exceptions;

namespace Eldeza.CadExportToDwg.Commands.ExportInfrastructure;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentExportTemporaryFilesStorageManager : IConcurrentExportTemporaryFilesStorageManager
{
    private const string RootDirectoryName = "Eldeza.DwgExport";

    private static readonly string RootDirectoryPath =
        Path.Combine(Path.GetTempPath(), RootDirectoryName);

    private const string DwgExtension = ".dwg";

    private readonly IConcurrentExceptionLogger _exceptionLogger;

    public ConcurrentExportTemporaryFilesStorageManager(IConcurrentExceptionLogger exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));
        _exceptionLogger = exceptionLogger;
    }

    public ExportTemporaryFile ReserveFile()
    {
        // The folder is created on every call because CreateDirectory does nothing if it already
        // exists, so a folder deleted between exports is simply recreated.
        var rootDirectory = Directory.CreateDirectory(RootDirectoryPath);
        // The "N" format gives 32 hex digits without hyphens, so names are unique and safe to use
        // as file names.
        var fileName = Guid.NewGuid().ToString("N") + DwgExtension;
        var filePath = Path.Combine(rootDirectory.FullName, fileName);

        return new ExportTemporaryFile(filePath, _exceptionLogger);
    }
}
