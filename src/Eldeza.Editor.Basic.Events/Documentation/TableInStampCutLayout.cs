/*
 * Describes where each cut part of a table goes inside a stamp, together with a flag for whether
 * the table overflows the frame. IsPartInPlace compares a stamp part's current transformation with
 * the stored placement at the same index, within a fixed tolerance, and Empty is a layout with no
 * placements.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed record TableInStampCutLayout
{
    /// <summary>
    /// Passed as the tolerance for each axis component when two placements are compared.
    /// </summary>
    private const double AxisComponentTolerance = 0.0001;

    public TableInStampCutLayout(ConstantList<TransformationMatrix> partPlacements, bool overflowsFrame)
    {
        // An uninitialized placement list throws; an empty one is allowed, as Empty shows.
        Guard.ThrowIf.Argument.IsStructNotInitialized(partPlacements.IsValid, nameof(partPlacements));
        PartPlacements = partPlacements;
        OverflowsFrame = overflowsFrame;
    }

    public ConstantList<TransformationMatrix> PartPlacements { get; }

    public bool OverflowsFrame { get; }

    /// <summary>
    /// partIndex picks the stored placement that the part's own Transformation is compared with, so
    /// indexes must line up with PartPlacements; on Empty every index is past the end.
    /// </summary>
    public bool IsPartInPlace(int partIndex, IStamp part)
    {
        // A null part throws before the list is indexed.
        Guard.ThrowIf.Argument.IsNull(part);
        return IsSamePlacement(part.Transformation, PartPlacements[partIndex]);
    }

    private static bool IsSamePlacement(TransformationMatrix first, TransformationMatrix second)
    {
        return TransformationMatrixTolerance.AreEqual(first, second, AxisComponentTolerance);
    }

    /// <summary>
    /// No placements and no overflow.
    /// </summary>
    public static readonly TableInStampCutLayout Empty = new(ConstantList<TransformationMatrix>.Empty, false);
}
