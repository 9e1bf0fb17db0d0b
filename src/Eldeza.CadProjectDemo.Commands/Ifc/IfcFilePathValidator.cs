/*
 * Checks an IFC file path in a fixed order and returns the first failing status (too long,
 * missing, or not readable), otherwise Ok.
 */
using System;
using System.IO;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ImportToProject.Visualization;
using Eldeza.IfcImport.Primitives;
using Eldeza.Utils;

using Prisarix.Common;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcFilePathValidator : IIfcFilePathValidator
{
    /// <inheritdoc />
    public IfcFileStatus Validate(IfcModelFilePath path)
    {
        Guard.ThrowIf.Argument.IsNull(path);

        // Length is tested first, so an over-long path reports PathTooLong even when the file does
        // not exist either.
        if (LongPathManager.IsPathTooLong(path.FullPath))
        {
            return IfcFileStatus.PathTooLong;
        }

        if (!File.Exists(path.FullPath))
        {
            return IfcFileStatus.FileNotFound;
        }

        try
        {
            // The file is opened for reading and closed at once only to probe access; an I/O or
            // permission error becomes AccessDenied, and other exceptions propagate.
            using var _ = File.OpenRead(path.FullPath);
        }
        catch (Exception e) when (e is UnauthorizedAccessException or IOException)
        {
            return IfcFileStatus.AccessDenied;
        }

        return IfcFileStatus.Ok;
    }
}
