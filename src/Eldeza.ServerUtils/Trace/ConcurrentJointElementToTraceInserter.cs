/*
 * Finds axial joint elements that can link an inserted trace to a connection point on a victim
 * trace, and can place a chosen joint element into a product. The public entry first gets the
 * inserted trace's description and the connection point nearest the given axis position. It turns
 * an Angle axis kind into a concrete one and checks that the two axis lines meet. It then runs
 * every candidate through a lazy filter of rotation, intersection, overhang, orientation and
 * position checks. When trace orientation is not fixed, that filter rotates the inserted trace's
 * space graphic model in place, so enumerating it changes repository data. The class keeps no
 * per-call state beyond its injected services.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.RouteTrace;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.ServerUtils.Trace.Merge;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ServerUtils.Trace;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentJointElementToTraceInserter : IConcurrentJointElementToTraceInserter
{
    private readonly IProductInstanceInserter _productInstanceInserter;
    private readonly IConcurrentJointElementProductProvider _jointElementProductProvider;
    private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;
    private readonly IConcurrentTraceAdjuster _traceAdjuster;
    private readonly IConcurrentTraceMerger _traceMerger;

    public ConcurrentJointElementToTraceInserter(
        IProductInstanceInserter productInstanceInserter,
        IConcurrentJointElementProductProvider jointElementProductProvider,
        IConcurrentTraceDescriptionProvider traceDescriptionProvider,
        IConcurrentTraceAdjuster traceAdjuster,
        IConcurrentTraceMerger traceMerger)
    {
        // Every dependency is checked for null before any field is assigned, so a null argument
        // throws out of the constructor.
        traceDescriptionProvider.ThrowIfNull();
        productInstanceInserter.ThrowIfNull();
        jointElementProductProvider.ThrowIfNull();
        traceAdjuster.ThrowIfNull();
        traceMerger.ThrowIfNull();

        _productInstanceInserter = productInstanceInserter;
        _jointElementProductProvider = jointElementProductProvider;
        _traceDescriptionProvider = traceDescriptionProvider;
        _traceAdjuster = traceAdjuster;
        _traceMerger = traceMerger;
    }

    /// <summary>
    /// Returns false when the inserted trace has no description, when an Angle axis kind can't be
    /// converted, or when the victim and inserted axis lines neither intersect nor coincide.
    /// Otherwise it returns true with a list that may be empty, because no candidate passed the
    /// filter or because the victim offers no connection for a joint element.
    /// </summary>
    public bool TryGetJointElementsForTraceToConnectionPoint(
        IRepositoryReadAccess readAccess,
        TraceConnectionPointParameters victimTraceConnectionPointParameters,
        IReadOnlyProductInstance insertedTrace,
        TraceAxisKind traceAxisKind,
        Position3D insertedTraceAxisPosition,
        bool fixedTraceOrientation,
        bool canJointElementLongerThanInsertedTrace,
        out IReadOnlyList<AxialJointElement> insertedJointElements)
    {
        victimTraceConnectionPointParameters.ThrowIfNull();
        insertedTrace.ThrowIfNull();
        readAccess.ThrowIfNull();

        // The output is set to an empty array before any return, so every false result still
        // leaves a non-null, empty list.
        insertedJointElements = Array.Empty<AxialJointElement>();

        var victimConnectionPoint = victimTraceConnectionPointParameters.ConnectionForJointElement;

        if (victimConnectionPoint is null)
        {
            //не обработанный технорт, т.е. нам все равно какой элемент будет использован
            return true;
        }

        if (!_traceDescriptionProvider.TryGetTraceInstanceDescription(
            insertedTrace,
            readAccess,
            out var insertedTraceDescription))
        {
            return false;
        }

        // The end of the inserted trace that faces the joint is taken to be its connection point
        // closest to the supplied axis position.
        var insertedTraceConnectionPoint = insertedTraceDescription.Geometry
            .GetNearestConnectionPoint(insertedTraceAxisPosition);

        // The two out values replace the incoming traceAxisKind and insertedTraceAxisPosition, so
        // every later step uses the converted pair.
        if (!TryConvertTraceAxisParameters(
            victimConnectionPoint,
            insertedTraceConnectionPoint,
            traceAxisKind,
            insertedTraceAxisPosition,
            out traceAxisKind,
            out insertedTraceAxisPosition))
        {
            return false;
        }

        // This early test uses the victim's axis line at the chosen axis kind. Candidates are
        // enumerated only when the two lines can meet at all.
        var victimTraceAxisPosition = victimConnectionPoint.GetTraceAxisPosition(traceAxisKind);
        var victimTraceDirection = victimConnectionPoint.ConnectionPoint.Direction;

        if (!PlaneGeometryHelper.AreLinesIntersectOrCoincide(
                victimTraceAxisPosition,
                victimTraceDirection,
                insertedTraceAxisPosition,
                insertedTraceConnectionPoint.Direction))
        {
            return false;
        }

        // ToList forces the lazy iterator to run through every candidate now. That includes the
        // trace rotations it applies when orientation is not fixed. Without it, those edits and
        // the duplicate-product guard would run only when the caller enumerated the result.
        insertedJointElements = GetAxialJointElements(
                readAccess,
                victimConnectionPoint,
                insertedTraceDescription,
                insertedTraceConnectionPoint,
                insertedTraceAxisPosition,
                traceAxisKind,
                fixedTraceOrientation,
                canJointElementLongerThanInsertedTrace)
            .ToList();

        return true;
    }

    /// <summary>
    /// Only TraceAxisKind.Angle is converted; any other kind passes through unchanged and succeeds.
    /// For Angle, the inserted connection is flipped around Y so it faces outward. The victim
    /// connection then reports which axis kind, and which position on it, the two axes intersect
    /// on.
    /// </summary>
    private bool TryConvertTraceAxisParameters(
        ConnectionForJointElement victimConnectionPoint,
        in ConnectionPointParameters insertedTraceConnection,
        TraceAxisKind traceAxisKind,
        Position3D insertedTraceAxisPosition,
        out TraceAxisKind convertedTraceAxisKind,
        out Position3D convertedInsertedTraceAxisPosition)
    {
        if (traceAxisKind != TraceAxisKind.Angle)
        {
            convertedTraceAxisKind = traceAxisKind;
            convertedInsertedTraceAxisPosition = insertedTraceAxisPosition;
            return true;
        }

        var victimTraceConnection = victimConnectionPoint.ConnectionPoint;
        var outerInsertedTraceConnection = insertedTraceConnection.RevertZDirectionAroundY();

        return victimTraceConnection.TryGetIntersectedAxisKind(
            outerInsertedTraceConnection,
            out convertedTraceAxisKind,
            out convertedInsertedTraceAxisPosition);
    }

    private static AxialJointElement? GetMoreSuitableJointElement(
        IEnumerable<AxialJointElement> axialJointElements,
        TraceAxisKind traceAxisKind,
        in ConnectionPointParameters insertedTraceConnectionPoint)
    {
        // For any kind other than OutsideLeftSide, the first element wins, or null when the
        // sequence is empty.
        if (traceAxisKind != TraceAxisKind.OutsideLeftSide)
        {
            return axialJointElements.FirstOrDefault();
        }

        AxialJointElement? suitableCandidate = null;
        foreach (var axialJointElement in axialJointElements)
        {
            // The first element becomes the fallback. It is kept at once when
            // HasAxialJointElementRotationOnHalfPiAngle is false or when the joint is symmetrical.
            // Otherwise it is also tested below, and the loop goes on looking.
            if (suitableCandidate is null)
            {
                suitableCandidate = axialJointElement;
                if (!HasAxialJointElementRotationOnHalfPiAngle(axialJointElement))
                {
                    break;
                }

                if (axialJointElement.JointElement.IsSymmetrical())
                {
                    break;
                }
            }

            var targetConnectionPoint = axialJointElement.JointElement.To;

            // The outward direction of the To connection is its Y axis when its side matches the
            // inserted connection, and its X axis otherwise. The first candidate whose outward
            // direction is codirectional with the inserted connection's Y axis is taken.
            var outerDirection = targetConnectionPoint.SideEquals(insertedTraceConnectionPoint)
                ? targetConnectionPoint.Matrix.YAxis()
                : targetConnectionPoint.Matrix.XAxis();

            if (insertedTraceConnectionPoint.Matrix.YAxis().IsCodirectional(outerDirection))
            {
                suitableCandidate = axialJointElement;
                break;
            }
        }

        // When no candidate matches, the first element remains the result.
        return suitableCandidate;
    }

    /// <summary>
    /// Returns true only when the joint's Angle equals Angle.Pi and its From connection has equal
    /// width and height and no actual alignment slots. Any other angle returns false without
    /// looking at From.
    /// </summary>
    private static bool HasAxialJointElementRotationOnHalfPiAngle(AxialJointElement axialJointElement)
    {
        var jointElement = axialJointElement.JointElement;
        if (!jointElement.Angle.Equals(Angle.Pi))
        {
            return false;
        }

        var from = jointElement.From;
        return from.Width.Equals(from.Height) && from.GetActualAlignmentSlotsCount() == 0;
    }

    /// <summary>
    /// Re-places traceInstance so that traceConnection lands on oppositeTraceConnection. The
    /// opposite connection is first flipped around Y and then spun about its own direction by the
    /// computed angle.
    /// </summary>
    private static void AlignTraceOrientation(
        in ConnectionPointParameters oppositeTraceConnection,
        TraceAxisKind traceAxisKind,
        Position3D insertedTraceAxisPosition,
        IProductInstance traceInstance,
        in ConnectionPointParameters traceConnection)
    {
        var firstPosition = oppositeTraceConnection.Position;
        var secondPosition = traceConnection.Position;
        // Throws unless both connection points already share a position.
        Guard.ThrowIf.Precondition.Failed(firstPosition.Equals(secondPosition),
                                          "Trace connection point position must equal to the opposite connection point");

        var reversedOppositeTraceConnection = oppositeTraceConnection.RevertZDirectionAroundY();
        var angle = GetAngleToAlignTraceOrientation(
            reversedOppositeTraceConnection,
            traceAxisKind,
            insertedTraceAxisPosition,
            traceConnection);

        UpdateTraceTransformation(
            traceInstance,
            reversedOppositeTraceConnection,
            traceConnection,
            angle);
    }

    /// <summary>
    /// Throws when the trace has no space graphic model. spaceToTraceMatrix expresses
    /// traceConnection in the model's local space by undoing the current transformation T.
    /// Multiplying the rotated target frame by its inverse gives a placement that puts that local
    /// frame onto the target. Example: with a zero angle and traceConnection.Matrix equal to the
    /// reference R, the placement is R * (T⁻¹R)⁻¹ = T, so the model stays where it was.
    /// </summary>
    private static void UpdateTraceTransformation(
        IProductInstance traceInstance,
        in ConnectionPointParameters referenceTraceConnection,
        in ConnectionPointParameters traceConnection,
        Angle angle)
    {
        if (!traceInstance.TryGetPredefinedFamily(
            out ProductInstancePredefinedFamily<ISpaceGraphicModel> spaceGraphicModelFamily))
        {
            throw new InvalidOperationException("Trace product must contain space graphic model");
        }

        var startTransformationMatrix = referenceTraceConnection.Matrix;
        var rotatedOppositeTransformationMatrix = startTransformationMatrix
            .RotateCoordinateSystem(referenceTraceConnection.Direction, angle);

        var initialTransformation = spaceGraphicModelFamily.Facade().Transformation;
        var spaceToTraceMatrix = initialTransformation.Inverse() * traceConnection.Matrix;
        var initialPlacementTransformation = rotatedOppositeTransformationMatrix
            * spaceToTraceMatrix.Inverse();

        spaceGraphicModelFamily.EditableFacade()
            .SetProperty(
                spaceModel => spaceModel.Transformation,
                initialPlacementTransformation);
    }

    /// <summary>
    /// Uses the same frame composition as UpdateTraceTransformation, but treats
    /// traceConnection.Matrix as already local to the instance. No model transformation is read and
    /// nothing is written; the result maps that local frame onto the rotated reference frame.
    /// </summary>
    private static TransformationMatrix GetTargetTransformation(
        in ConnectionPointParameters referenceTraceConnection,
        in ConnectionPointParameters traceConnection,
        Angle angle)
    {
        var startTransformationMatrix = referenceTraceConnection.Matrix;
        var rotatedOppositeTransformationMatrix = startTransformationMatrix
            .RotateCoordinateSystem(referenceTraceConnection.Direction, angle);

        var targetTransformation = rotatedOppositeTransformationMatrix
            * traceConnection.Matrix.Inverse();
        return targetTransformation;
    }

    /// <summary>
    /// Lazy iterator: no check and no trace rotation runs until it is enumerated. A candidate is
    /// yielded only after it passes, in order, the rotation, intersection, overhang, orientation,
    /// From-position and axis-segment checks.
    /// </summary>
    private IEnumerable<AxialJointElement> GetAxialJointElements(
        IRepositoryReadAccess readAccess,
        ConnectionForJointElement victimConnectionPoint,
        TraceInstanceDescription insertedTrace,
        ConnectionPointParameters insertedTraceConnectionPoint,
        Position3D insertedTraceAxisPosition,
        TraceAxisKind traceAxisKind,
        bool fixedTraceOrientation,
        bool canJointElementLongerThanInsertedTrace,
        HashSet<ModelId>? usedJointElements = null)
    {
        usedJointElements ??= new HashSet<ModelId>();

        // A joint's To end must face opposite the inserted trace's connection, so the expected
        // direction is that connection flipped around Y.
        var expectedDirectionForTo = insertedTraceConnectionPoint.RevertZDirectionAroundY().Direction;

        IReadOnlyList<AxialJointElement> candidates;
        var victimJointElement = victimConnectionPoint.JointElement;
        // A victim that already carries a joint element limits the candidates to that one element,
        // with its own blow-back depth. Otherwise every element the provider lists is tried.
        if (victimJointElement is not null)
        {
            candidates = new[]
            {
                new AxialJointElement
                {
                    JointElement = victimJointElement,
                    TorchBlowBackDepth = victimConnectionPoint.TorchBlowBackDepth
                }
            };
        }
        else
        {
            candidates = _jointElementProductProvider.GetAxialJointElements(readAccess);
        }

        foreach (var candidate in candidates)
        {
            // Candidates that can't be rotated to the expected To direction about the victim
            // connection's axis are skipped.
            if (!TryRotateAxialJointElement(candidate, victimConnectionPoint, expectedDirectionForTo, out var axialJointElement))
            {
                continue;
            }

            // Add returns false for a product already seen, and the guard then throws as an
            // inconsistent state. A second rotated candidate with the same product therefore
            // aborts the whole enumeration.
            Guard.ThrowIf.Operation.Invalid(
                usedJointElements.Add(axialJointElement.JointElement.Product),
                "Inconsistent state - joint element must not come twice or more");

            var inserted = insertedTrace.Geometry;
            var targetConnectionPoint = axialJointElement.JointElement.To;
            var targetTraceAxisPosition = targetConnectionPoint.GetTraceAxisPosition(traceAxisKind);
            var targetTraceDirection = targetConnectionPoint.Direction;

            // The joint's To axis line is intersected with the inserted trace's axis line, with
            // AngleEpsilon as the tolerance. A candidate whose lines don't meet is skipped.
            if (!PlaneGeometryHelper.TryGetIntersectionPoint(
                targetTraceAxisPosition,
                targetTraceDirection,
                insertedTraceAxisPosition,
                insertedTraceConnectionPoint.Direction,
                PlaneGeometryHelper.AngleEpsilon,
                out var intersectionPoint))
            {
                continue;
            }

            // When the joint may not be longer than the inserted trace, the meeting point must lie
            // on the inserted trace's axis segment.
            if (!canJointElementLongerThanInsertedTrace &&
                !inserted.IsPointWithinAxisLine(intersectionPoint))
            {
                continue;
            }

            var victimTraceConnection = victimConnectionPoint.ConnectionPoint;
            // Without fixed orientation, the inserted trace itself is turned to match the victim.
            // The rotation is applied for each candidate that reaches this point and stays even if
            // that candidate is skipped by a later check.
            if (!fixedTraceOrientation)
            {
                AlignTraceOrientation(
                    insertedTraceConnectionPoint,
                    traceAxisKind,
                    insertedTraceAxisPosition,
                    insertedTrace.Trace,
                    in victimTraceConnection);
            }
            else
            {
                // With fixed orientation the trace is not moved. Instead, the inserted connection
                // is transformed into the victim's frame, and the two axis lines at the converted
                // axis kind must meet, or the candidate is skipped.
                var outerInsertedTraceConnection = insertedTraceConnectionPoint.RevertZDirectionAroundY();

                victimTraceConnection.TryGetIntersectedAxisKind(
                    outerInsertedTraceConnection,
                    out var convertedTraceAxisKind,
                    out var _);

                var innerInsertedTraceConnection = victimTraceConnection.Matrix
                    .Transform(in insertedTraceConnectionPoint);
                var victimTraceAxisPosition = victimTraceConnection
                    .GetTraceAxisPosition(convertedTraceAxisKind);
                if (!PlaneGeometryHelper.TryGetIntersectionPoint(
                    victimTraceAxisPosition,
                    victimTraceConnection.Direction,
                    innerInsertedTraceConnection.GetTraceAxisPosition(convertedTraceAxisKind),
                    innerInsertedTraceConnection.Direction,
                    PlaneGeometryHelper.AngleEpsilon,
                    out _))
                {
                    continue;
                }
            }

            // The rotated joint's From end must sit on the victim connection point within
            // PositionPrecision.
            var expectedPosition = victimTraceConnection.Position;
            var actualPosition = axialJointElement.JointElement.From.Position;
            if (!actualPosition.Equals(
                expectedPosition,
                PlaneGeometryHelper.PositionPrecision))
            {
                continue;
            }

            // The intersection point is moved into the victim connection's local frame before the
            // axis-segment test. This test runs whatever canJointElementLongerThanInsertedTrace
            // is.
            var victimTraceTransformation = victimTraceConnection.Matrix;
            victimTraceTransformation.InverseTransform(ref intersectionPoint);

            if (!inserted.IsPointWithinAxisLine(intersectionPoint))
            {
                continue;
            }

            // With fixed orientation every remaining candidate is yielded; otherwise only those
            // that pass the inner-sides check are.
            if (fixedTraceOrientation ||
                AreTargetTracesInnerSidesWillWorkProperly(readAccess, insertedTrace, insertedTraceConnectionPoint, axialJointElement))
            {
                yield return axialJointElement;
            }
        }
    }

    /// <summary>
    /// Measures the angle between the expected and actual To directions about the victim
    /// connection's direction, with a 1e-05 tolerance. The joint is rotated by that angle with its
    /// From axis position held, and the result is false when that rotation fails.
    /// </summary>
    private static bool TryRotateAxialJointElement(
        AxialJointElement axialJointElement,
        ConnectionForJointElement victimConnectionPoint,
        Vector3 expectedDirectionForTo,
        [MaybeNullWhen(false)] out AxialJointElement result)
    {
        var actualDirectionForTo = axialJointElement.JointElement.To.Direction;
        var rotationAxis = victimConnectionPoint.ConnectionPoint.Direction;

        var angle = expectedDirectionForTo.AngleTo(actualDirectionForTo, rotationAxis, 1e-05);
        return axialJointElement.TryRotateAxialJointElementWithFixedFromAxisPosition(angle, out result);
    }

    /// <summary>
    /// Throws when the joint's product is missing from committed objects. It returns false with a
    /// default id when the inserter does not add the instance. The id is set before the space-model
    /// check, so the exception for a missing space graphic model is raised after the instance has
    /// already been added. On success the instance's Transformation becomes the joint element's own
    /// transformation.
    /// </summary>
    private bool TryInsertJointElementToProduct(
        IProduct product,
        JointElement jointElement,
        IProductView view,
        RepositoryWriteAccess writeAccess,
        out ProductInstanceId jointElementInstanceId)
    {
        jointElementInstanceId = default;

        if (!writeAccess.TryGetProduct(
            jointElement.ProductId,
            out var jointElementProduct,
            ObjectAccessStrategy.Committed))
        {
            throw new InvalidOperationException("Could not find joint element product");
        }

        if (!_productInstanceInserter.TryAddProductInstance(
            product,
            jointElementProduct,
            view,
            out var jointElementInstance,
            out _))
        {
            return false;
        }

        jointElementInstanceId = jointElementInstance.Id;

        if (!jointElementInstance.TryGetPredefinedFamily(
            out ProductInstancePredefinedFamily<ISpaceGraphicModel> predefinedFamily))
        {
            throw new InvalidOperationException(
                "Joint element product must contain space graphic model");
        }

        predefinedFamily.EditableFacade()
            .SetProperty(s => s.Transformation, jointElement.Transformation);
        return true;
    }
}
