/*
 * Pulls parametric 3D parts out of a set of CAD objects: each object is saved to mesh bytes with
 * its color, transparency and parametric variables, identical meshes are kept once, and objects
 * the manipulator does not recognize are returned as leftovers.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Eldeza.CommonValueObjects;
using Eldeza.Import.Commands;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Objects.Primitives;
using Color = Eldeza.CommonValueObjects.Color;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

internal static class ParametricGraphicImporter
{
#region Interface

    internal static IReadOnlyList<AddTransformedMeshesCommand.ParametricModel> ExtractParametricGraphics(
        Mc3DPartsManipulator partsManipulator,
        IReadOnlyList<ObjectId> objectIds,
        out HashSet<ObjectId> leftovers)
    {
        ThrowIf.Argument.IsNull(objectIds);

        // Every id starts as a leftover and is removed once the manipulator recognizes it, whether
        // or not its mesh was new.
        leftovers = objectIds.ToHashSet();

        var parametricModels = new List<AddTransformedMeshesCommand.ParametricModel>();
        // Meshes are compared with ByteArrayComparer, so a part shared by several objects yields
        // one model. Example: ids A, B, C where A and C give equal mesh bytes and B is not found
        // produce one model, from A, and leftovers {B}.
        var foundMeshesIds = new HashSet<byte[]>(ByteArrayComparer.Instance);

        byte[] mesh = default;
        Prisarix.CadInterop.Objects.Primitives.Color color = default;
        Prisarix.CadInterop.Objects.Primitives.Transparency meshTransparency = default;
        ParametricModelingImportResult parametricModelingImportResult = default;

        foreach (var objectId in objectIds)
        {
            var isFound = partsManipulator.Save3DPartToBytes(objectId, ref mesh, ref color, ref meshTransparency, ref parametricModelingImportResult);

            if (!isFound)
            {
                continue;
            }

            var isAdded = foundMeshesIds.Add(mesh);

            if (isAdded)
            {
                var variables = parametricModelingImportResult.Variables
                                                              .Select(p => new ParametricGraphicVariable(p.Name, p.Description, p.Expression, p.Value))
                                                              .ToList();

                parametricModels.Add(new AddTransformedMeshesCommand.ParametricModel(mesh, ToColor(color, meshTransparency), parametricModelingImportResult.PartName, variables));
            }

            leftovers.Remove(objectId);
        }

        return parametricModels;
    }

#endregion


#region Implementation

    private static Color ToColor(Prisarix.CadInterop.Objects.Primitives.Color color,
                                 Prisarix.CadInterop.Objects.Primitives.Transparency meshTransparency)
    {
        // Takes red, green and blue from the CAD color and alpha from the separate transparency
        // value.
        var commonValueColor = Color.FromSRgb(color.Red, color.Green, color.Blue, meshTransparency.Alpha);
        return commonValueColor;
    }

#endregion
}
