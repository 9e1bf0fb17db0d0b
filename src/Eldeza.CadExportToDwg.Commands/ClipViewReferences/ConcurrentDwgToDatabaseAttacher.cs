/*
 * Inserts an exported DWG file into a destination database as a block, through an xref, under a
 * block name not already used there. TryAttach first picks the name from the block table, opened
 * for read, and then performs the insertion. An exception in either step is logged and turned into
 * false with ObjectId.Null.
 */
using System;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadExportToDwg.Commands.ClipViewReferences;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDwgToDatabaseAttacher : IConcurrentDwgToDatabaseAttacher
{
    private readonly IConcurrentExceptionLogger _exceptionLogger;

    public ConcurrentDwgToDatabaseAttacher(IConcurrentExceptionLogger exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));

        _exceptionLogger = exceptionLogger;
    }

    public bool TryAttach(
        CadEnvironment environment,
        CadDatabaseCookie destinationDatabase,
        string desiredBlockName,
        string exportedFilePath,
        out ObjectId attachedBlockTableRecordId)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        Guard.ThrowIf.Argument.IsNull(destinationDatabase, nameof(destinationDatabase));
        Guard.ThrowIf.Argument.IsNull(desiredBlockName, nameof(desiredBlockName));
        Guard.ThrowIf.Argument.IsNull(exportedFilePath, nameof(exportedFilePath));

        try
        {
            // FreeBlockName.Find derives the name from desiredBlockName. A desired name that is
            // already taken is therefore not an error.
            string freeBlockName = GetFreeBlockName(
                environment.OpenCadObjectService,
                destinationDatabase,
                desiredBlockName);

            attachedBlockTableRecordId = destinationDatabase.InsertDwgAsBlockViaXref(
                exportedFilePath,
                freeBlockName,
                overlaysAllowed: false);

            return true;
        }
        catch (Exception ex)
        {
            // The exception is logged and not rethrown, so callers see only the false result.
            _exceptionLogger.Post(ex);
        }

        attachedBlockTableRecordId = ObjectId.Null;
        return false;
    }

    private static string GetFreeBlockName(OpenCadObjectService openCadObjectService,
        CadDatabaseCookie destinationDatabase, string desiredBlockName)
    {
        // The block table is opened read-only and closed when GetFreeBlockName returns, which is
        // before InsertDwgAsBlockViaXref runs.
        using var blockTableCookie = openCadObjectService.OpenBlockTableOrThrow(destinationDatabase,
            OpenMode.ForRead);

        return FreeBlockName.Find(destinationDatabase, blockTableCookie.Object, desiredBlockName);
    }
}
