/*
 * Places or refreshes the two connection points of a linear segment on the inlet and outlet
 * sections of its linear volume. TryConfigure checks the volume, the connection point product and
 * the length match, then derives entry and exit parameters from the volume. A segment with no
 * connection point instances gets a new entry and exit. One with exactly two has them told apart
 * by position and updated, and any other count fails. Configure wraps TryConfigure and throws on
 * failure.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Guard = Prisarix.Common.Guard.Guard;
using Resources = Eldeza.ModelsRepository.BasicData.Resources.Strings;

using Products = Eldeza.ModelsRepository.Products;
using BasicData = Eldeza.ModelsRepository.BasicData;
namespace Eldeza.Api.Repository;

public sealed partial class ApiLinearSegmentConnectionPointsConfigurator
{
    private const uint DefaultAlignmentSlotCount = 0u;

    public void Configure(Products.IProduct segment, Products.IProduct connectionPointProduct)
    {
        Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));
        Guard.ThrowIf.Argument.IsNull(connectionPointProduct, nameof(connectionPointProduct));

        if (!TryConfigure(segment, connectionPointProduct, out string? error))
            throw new InvalidOperationException(error);
    }

    /// <summary>
    /// Every check runs before this method's first change to the segment, so a false result comes
    /// back without any of its own writes having been made.
    /// </summary>
    public bool TryConfigure(Products.IProduct segment, Products.IProduct connectionPointProduct, [Localizable(false)][MaybeNullWhen(true)] out string error)
    {
        Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));
        Guard.ThrowIf.Argument.IsNull(connectionPointProduct, nameof(connectionPointProduct));

        if (!segment.TryGetPredefinedFamily<BasicData.ILinearVolume>(out ProductPredefinedFamily<BasicData.ILinearVolume> volumeFamily))
        {
            error = "Segment does not contain a linear volume";
            return false;
        }
        if (!connectionPointProduct.IsPlaceableConnectionPointProduct(out error))
            return false;

        BasicData.ILinearVolume volume = volumeFamily.Facade();
        if (!IsTargetLengthEqualToLength(volume))
        {
            error = "Target length of the segment linear volume differs from its length, so the exit connection point would not stand at the far end";
            return false;
        }

        BasicData.ConnectionPointParameters entryPoint = EntryPoint(volume);
        BasicData.ConnectionPointParameters exitPoint = ExitPoint(volume);

        // Only nested instances carrying the space connection point family count; other nested
        // instances, such as graphics, do not affect the count.
        var connectionPointInstances = segment.NestedInstances
            .Where(instance => instance.ContainsPredefinedFamilies<BasicData.ISpaceConnectionPoint>())
            .ToList();

        if (connectionPointInstances.Count == 0)
        {
            // Both new points use the same connection point product and take their names from the
            // segment entry and exit resource strings.
            SegmentConnectionPoints.AddEntry(segment, connectionPointProduct, entryPoint, Resources.SegmentEntryConnectionPoint);
            SegmentConnectionPoints.AddExit(segment, connectionPointProduct, exitPoint, Resources.SegmentExitConnectionPoint, false);
            error = null;
            return true;
        }
        if (connectionPointInstances.Count != 2)
        {
            error = $"Segment must have two connection points or none, but it has {connectionPointInstances.Count}";
            return false;
        }
        // Only the exit position is matched; the other instance is taken as the entry without
        // checking where it stands.
        if (!TrySplitByExitPosition(connectionPointInstances, exitPoint.Position, out Products.IProductInstance? entryInstance, out Products.IProductInstance? exitInstance))
        {
            error = "Neither connection point of the segment stands at the far end of its linear volume";
            return false;
        }
        SegmentConnectionPoints.UpdateEntryPlacement(entryInstance, entryPoint);
        SegmentConnectionPoints.UpdateSection(entryInstance, entryPoint);
        SegmentConnectionPoints.UpdateSection(exitInstance, exitPoint);
        error = null;
        return true;
    }

    /// <summary>
    /// Determines whether the volume's target length equals its solved length, so the exit
    /// connection point stands at the far end of the volume.
    /// </summary>
    static bool IsTargetLengthEqualToLength(BasicData.ILinearVolume volume)
    {
        // Compares in meters with Meter.Epsilon as tolerance, so a tiny rounding difference
        // between the two lengths still counts as equal.
        Distance targetLength = volume.TargetLength;
        return targetLength.Meter.Equals(volume.Length.Meter, Meter.Epsilon);
    }

    /// <summary>
    /// Builds connection point parameters for the exit point from the outlet section of the volume: the volume's
    /// transformation shifted along its Z axis by its length (as Eldeza.ServerUtils's end connection points are placed), facing on.
    /// </summary>
    static BasicData.ConnectionPointParameters ExitPoint(BasicData.ILinearVolume volume)
    {
        // A pure translation of (0, 0, Length) with unchanged axes; for a 3 m volume the
        // translation is (0, 0, 3), which composed with the volume's transformation gives the
        // outlet placement.
        TransformationMatrix shiftToEnd = new TransformationMatrix(
            new Position3D(Meter.Zero, Meter.Zero, volume.Length.Meter), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        return new BasicData.ConnectionPointParameters(
            volume.Transformation * shiftToEnd,
                        volume.OutProfile,
                        volume.OutWidth,
                        volume.OutHeight,
                        alignmentSlotCount: DefaultAlignmentSlotCount);
    }

    /// <summary>
    /// Builds connection point parameters for the entry point from the inlet section of the volume.
    /// </summary>
    static BasicData.ConnectionPointParameters EntryPoint(BasicData.ILinearVolume volume)
    {
        // The entry connection point is turned 180 degrees around Y.
        TransformationMatrix entryOrientation = TransformationMatrix.Identity
            .RotateCoordinateSystem(Vector3.YAxis, Angle.Pi);
        // Unlike the exit, no shift by Length is composed in; only the orientation change is
        // applied to the volume's transformation.
        return new BasicData.ConnectionPointParameters(
            volume.Transformation * entryOrientation,
                        volume.InProfile,
                        volume.InWidth,
                        volume.InHeight,
                        alignmentSlotCount: DefaultAlignmentSlotCount);
    }

    /// <summary>
    /// Separates the two connection points by which one stands at the given exit position.
    /// </summary>
    static bool TrySplitByExitPosition(IReadOnlyList<Products.IProductInstance> pointInstances,
                                       Position3D exitPosition,
                                       [MaybeNullWhen(false)] out Products.IProductInstance entryInstance,
                                       [MaybeNullWhen(false)] out Products.IProductInstance exitInstance)
    {
        // Expects exactly two instances, as the caller ensures: the partner is found as 1 - index,
        // so index 0 pairs with 1 and index 1 with 0.
        for (int index = 0; index < pointInstances.Count; index++)
        {
            // The position is the translation of each instance's space graphic model
            // transformation; an instance lacking that family throws.
            Position3D position = pointInstances[index].GetPredefinedFamilyOrThrow<BasicData.ISpaceGraphicModel>()
                                                        .Facade().Transformation.Translation;
            // If both instances stood at the exit position, the first in the list would be chosen
            // as the exit.
            if (position.Equals(in exitPosition, Meter.Epsilon))
            {
                exitInstance = pointInstances[index];
                entryInstance = pointInstances[1 - index];
                return true;
            }
        }
        entryInstance = null;
        exitInstance = null;
        return false;
    }
}
