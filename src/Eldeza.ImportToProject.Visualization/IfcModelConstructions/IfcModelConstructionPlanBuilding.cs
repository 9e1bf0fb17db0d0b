/*
 * Collects the marks drawn in plan for the chosen option's alignment. These are every plan-unit
 * construction of the imported file and every plan-unit construction of the project's product tree
 * that the alignment leaves unused. Each mark is a record with a status, a tool tip, an X and Y in
 * meters and a mark angle in degrees. TryCollect gives no plan when the option has no place or
 * alignment info, or when the file's buildings all lie at one point. When it succeeds, the unused
 * project buildings come first in the list and the file's buildings follow.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Import.Commands.IfcModelConstructions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

/// <summary>
/// Where a building is drawn in plan, in meters. An unused building of the project has no
/// building of the file and is always drawn <see cref="IfcModelConstructionStatus.Unused"/>.
/// </summary>
internal readonly record struct IfcModelConstructionPlanBuilding(
    IfcModelConstructionStatus Status,
    string ToolTip,
    IfcModelImportedConstructionTree.NodeNumber? FileBuildingNumber,
    double X,
    double Y,
    double MarkAngle);

internal static class IfcModelConstructionPlanBuildings
{
    /// <summary>Degrees in half a turn: for <see cref="IfcModelConstructionPlanBuilding.MarkAngle"/>.</summary>
    private const double DegreesInHalfTurn = 180;

    /// <summary>Tolerance, in meters, when buildings of the file are told to stand at one point.</summary>
    private static readonly double SamePointTolerance = ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon);

    /// <summary>The buildings for the plan projection, or nothing if there is no plan to draw.</summary>
    /// <remarks>
    /// There is no plan when the chosen option has no alignment, or when all buildings of the
    /// file stand at one point.
    /// </remarks>
    public static bool TryCollect(IfcModelConstructionChoiceModel model, [MaybeNullWhen(false)] out List<IfcModelConstructionPlanBuilding> buildings)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        // The output is set before the early returns, so a false result always comes with null.
        buildings = null;

        // A plan needs both a place for the chosen option and its alignment info.
        if (!model.ChosenOption.TryGetPlace(out IfcModelConstructionChoicePlace? place)
            || !place.TryGetAlignmentInfo(out IfcModelConstructionAlignmentInfo? info))
        {
            return false;
        }

        List<IfcModelConstructionPlanBuilding> fileBuildings = CollectFileBuildings(info);
        // Only the file's buildings decide this check. With none or one of them, or all within
        // tolerance of the first, there is nothing to spread out in plan, and unused project
        // buildings don't change that.
        if (StandAtOnePoint(fileBuildings))
        {
            return false;
        }

        buildings = CollectOurUnusedBuildings(info);
        buildings.AddRange(fileBuildings);
        return true;
    }

    private static List<IfcModelConstructionPlanBuilding> CollectFileBuildings(IfcModelConstructionAlignmentInfo info)
    {
        List<IfcModelConstructionPlanBuilding> fileBuildings = new();
        // This placement is composed before each construction's own placement. That puts file
        // buildings in the product tree's frame, where unused project buildings take their
        // placements as they are.
        TransformationMatrix treePlacement = info.Alignment.ImportedTreePlacementInProductTree;
        foreach (IfcModelImportedConstructionTree.Node node in info.Alignment.ImportedRoot.SelectSubtree())
        {
            IfcModelImportedConstruction construction = node.Construction;
            if (IfcModelConstructionKinds.IsPlanUnit(construction.Kind))
            {
                IfcModelConstructionStatus status = info.GetStatus(node);
                // The tool tip is the building's title on one line, then where it is aligned or
                // why it is not.
                string toolTip = Resources.Strings.IfcModelConstructionTitleBuilding(construction.Name)
                    + Environment.NewLine
                    + DescribeFileBuilding(info, node, status);
                fileBuildings.Add(NewPlanBuilding(status, treePlacement * construction.Placement, toolTip, node.Number));
            }
        }

        return fileBuildings;
    }

    private static bool StandAtOnePoint(List<IfcModelConstructionPlanBuilding> fileBuildings)
    {
        // Each building is compared with the first only, so two buildings may differ by up to
        // twice the tolerance and still count as one point.
        for (int c = 1; c < fileBuildings.Count; c++)
        {
            if (!StandAtSamePoint(fileBuildings[0], fileBuildings[c]))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The check is made per axis, so the tolerance forms a square, not a circle: offsets equal to
    /// the tolerance in both X and Y still count as the same point.
    /// </summary>
    private static bool StandAtSamePoint(IfcModelConstructionPlanBuilding building, IfcModelConstructionPlanBuilding otherBuilding)
        => Math.Abs(building.X - otherBuilding.X) <= SamePointTolerance
            && Math.Abs(building.Y - otherBuilding.Y) <= SamePointTolerance;

    private static string DescribeFileBuilding(
        IfcModelConstructionAlignmentInfo info,
        IfcModelImportedConstructionTree.Node building,
        IfcModelConstructionStatus status)
    {
        // For an aligned building, the text is the path of the target construction, plus a note
        // that it does not fit when the status is PartlyAligned.
        if (info.Alignment.TryGetAlignedConstruction(building, out IfcModelConstructionProductTree.Node target))
        {
            string path = info.GetPath(target).Text;
            return status != IfcModelConstructionStatus.PartlyAligned
                ? path
                : string.Concat(path, Environment.NewLine, Resources.Strings.IfcModelConstructionTargetDoesNotFit);
        }

        // For a building that is not aligned, the text is the path of the construction it was
        // compared with and the reason. When no mismatch is recorded, a plain not-aligned text is
        // used.
        return !info.TryGetMismatch(building, out IfcModelConstructionMismatch mismatch)
            ? Resources.Strings.IfcModelConstructionRowNotAligned
            : string.Concat(info.GetPath(mismatch.ComparedConstruction).Text, Environment.NewLine, mismatch.Reason);
    }

    private static List<IfcModelConstructionPlanBuilding> CollectOurUnusedBuildings(IfcModelConstructionAlignmentInfo info)
    {
        IfcModelConstructionAlignment alignment = info.Alignment;
        List<IfcModelConstructionPlanBuilding> unusedBuildings = new();
        foreach (IfcModelConstructionProductTree.Node node in alignment.ProductTree.Nodes)
        {
            IfcModelConstructionInfo construction = node.Construction;
            if (IfcModelConstructionKinds.IsPlanUnit(construction.Kind) && !alignment.IsUsed(node))
            {
                // An unused building keeps its project placement as it is, uses its path as the
                // tool tip and has no file building number.
                unusedBuildings.Add(NewPlanBuilding(IfcModelConstructionStatus.Unused, construction.Placement, info.GetPath(node).Text, null));
            }
        }

        return unusedBuildings;
    }

    private static IfcModelConstructionPlanBuilding NewPlanBuilding(
        IfcModelConstructionStatus status,
        TransformationMatrix placement,
        string toolTip,
        IfcModelImportedConstructionTree.NodeNumber? fileBuildingNumber)
    {
        // Only X and Y of the translation are kept. The angle is the plan direction of the X axis,
        // negated and in degrees: an X axis of (0, 1) gives atan2(1, 0) = π/2, so the angle is
        // −90°.
        Position3D translation = placement.Translation;
        Vector3 xAxis = placement.XAxis();
        return new(
            status,
            toolTip,
            fileBuildingNumber,
            ValueObjectsAccess.Meter.ValueInMeter(translation.X),
            ValueObjectsAccess.Meter.ValueInMeter(translation.Y),
            -Math.Atan2(xAxis.Y, xAxis.X) * DegreesInHalfTurn / Math.PI);
    }
}
