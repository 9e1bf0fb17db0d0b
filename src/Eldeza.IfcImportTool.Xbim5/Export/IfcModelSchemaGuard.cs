/*
 * Throws an ArgumentException naming both schemas when a model's schema version differs from the
 * requested one. A null model is rejected first, and a matching version returns without effect.
 */
using System.ComponentModel;
using Xbim.Common;
using Xbim.Common.Step21;

namespace Eldeza.IfcImportTool.Xbim5.Export;

[Localizable(false)]
internal static class IfcModelSchemaGuard
{
    public static void ThrowIfNotWritableAs(IModel model, XbimSchemaVersion schemaVersion)
    {
        Guard.ThrowIf.Argument.IsNull(model);

        if (model.SchemaVersion != schemaVersion)
        {
            throw new ArgumentException(
                $"Model of schema '{model.SchemaVersion}' cannot be written as '{schemaVersion}'.",
                nameof(model));
        }
    }
}
