/*
 * Builds the texts shown for a node of the imported construction tree. The name comes from the
 * construction, except for the root, which has no parent and shows the project title instead. An
 * elevation is given only for a building that has a parent, as its height above the parent's
 * placement; in every other case it is empty.
 */
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal static class IfcModelConstructionNodeTexts
{
    /// <summary>
    /// The three sections cover positive, negative and zero values: 3.2 m gives "+3.200", -0.45 m
    /// gives "-0.450" and 0 gives "±0.000", each with the current culture's decimal separator.
    /// </summary>
    private const string ElevationFormat = "+0.000;-0.000;±0.000";

    public static string DescribeName(IfcModelImportedConstructionTree.Node node)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(node.IsValid, nameof(node));
        return node.TryGetParent(out _) ? node.Construction.Name : Resources.Strings.IfcModelConstructionTitleProject;
    }

    public static string DescribeElevation(IfcModelImportedConstructionTree.Node node)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(node.IsValid, nameof(node));

        IfcModelImportedConstruction construction = node.Construction;
        return construction.Kind != ConstructionKind.Building || !node.TryGetParent(out IfcModelImportedConstructionTree.Node parent)
            ? string.Empty
            : DescribeElevation(parent.Construction.Placement, construction.Placement);
    }

    public static string DescribeElevation(TransformationMatrix parentPlacement, TransformationMatrix placement)
    {
        Guard.ThrowIf.Argument.IsNull(parentPlacement);
        Guard.ThrowIf.Argument.IsNull(placement);
        // The result is empty when no height above the parent can be found for these two
        // placements.
        return !ConstructionPlacements.TryGetHeightAbove(parentPlacement, placement, out Meter elevation)
            ? string.Empty
            : FormatElevation(elevation);
    }

    private static string FormatElevation(Meter elevation)
        => ValueObjectsAccess.Meter.ValueInMeter(elevation).ToString(ElevationFormat, System.Globalization.CultureInfo.CurrentCulture);
}
