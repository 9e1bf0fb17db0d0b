/*
 * Incuts an object crosswise into a trace within a work product. TryTransverselyIncutObjectToTrace
 * runs a chain of Try steps, and any failing step makes the whole call return false. First it
 * resolves the product and the view. It then gets joint elements from the grips and finds a nested
 * trace that has a transverse incut point at the grip position. Next it keeps the joint elements
 * usable there and picks the first that fits the trace sizes and has a relocated rotation
 * variation. Finally it incuts that element. The injected services are read-only, and the class
 * keeps no state between calls.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RouteTrace;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.ServerUtils.Trace
{
    [IReadOnly]
    [InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentTraceCutter : IConcurrentTraceCutter
    {
        private readonly IConcurrentProductInstanceTransformer _productInstanceTransformer;
        private readonly IConcurrentJointElementProductProvider _jointElementProductProvider;
        private readonly IConcurrentTraceConnectionPointParametersProvider _traceConnectionPointParametersProvider;
        private readonly IConcurrentTraceAdjuster _traceAdjuster;

        public ConcurrentTraceCutter(
            IConcurrentJointElementProductProvider jointElementProductProvider,
            IConcurrentTraceConnectionPointParametersProvider traceConnectionPointParametersProvider,
            IConcurrentTraceAdjuster traceAdjuster,
            IConcurrentProductInstanceTransformer productInstanceTransformer
        )
        {
            Guard.ThrowIf.Argument.IsNull(productInstanceTransformer, nameof(productInstanceTransformer));
            Guard.ThrowIf.Argument.IsNull(jointElementProductProvider, nameof(jointElementProductProvider));
            Guard.ThrowIf.Argument.IsNull(traceConnectionPointParametersProvider, nameof(traceConnectionPointParametersProvider));
            Guard.ThrowIf.Argument.IsNull(traceAdjuster, nameof(traceAdjuster));

            _jointElementProductProvider = jointElementProductProvider;
            _traceConnectionPointParametersProvider = traceConnectionPointParametersProvider;
            _traceAdjuster = traceAdjuster;
            _productInstanceTransformer = productInstanceTransformer;
        }

        public bool TryTransverselyIncutObjectToTrace(
            RepositoryWriteAccess writeAccess,
            ProductInstanceId workProductId,
            ViewId viewId,
            ReadOnlyList<InstanceGrip> grips,
            TransformationMatrix transformationForGrips,
            out ProductInstanceId traceId
        )
        {
            // The grips must be an initialized struct. An uninitialized one throws rather than
            // returning false.
            Guard.ThrowIf.Argument.IsStructNotInitialized(grips.IsValid, nameof(grips));
            Guard.ThrowIf.Argument.IsNull(transformationForGrips, nameof(transformationForGrips));

            // Stays empty on every false path. Only the final incut step can set it.
            traceId = ProductInstanceId.Empty;

            // The product is looked up by the model id inside the instance id's data object id, so
            // workProductId names an instance whose model is the work product.
            if (!writeAccess.TryGetProduct(workProductId.DataObjectId.ModelId, out var workProduct) || !writeAccess.TryGetProductView(viewId, out var targetView))
                return false;

            // Also gives back the moved joint element instance, which is handed on to the final
            // incut step.
            if (!TryGetJointElements(grips, transformationForGrips, writeAccess, out var jointElements, out var movedJointElementProductInstance))
                return false;

            if (!TryGetConnectionForJointElement(writeAccess.ReadAccess, jointElements, workProduct, out var connectionForJointElement, out var filteredJointElements))
                return false;

            // Earlier elements in the filtered list win. Later ones are not tried once one aligns.
            if (!TryGetAlignedJointElement(connectionForJointElement, filteredJointElements, out var alignedJointElement))
                return false;

            return TryTransverselyIncutElementToTrace(
                writeAccess,
                new TargetProductInfo(workProduct, targetView),
                movedJointElementProductInstance,
                connectionForJointElement,
                alignedJointElement,
                out traceId
            );
        }

        /// <summary>
        /// A joint element is aligned if it passes VerifyTraceSizes at half its trunk length and a
        /// relocated rotation variation exists for it. For a trunk of 0.4, the size check gets 0.2.
        /// </summary>
        private bool TryGetAlignedJointElement(
            ConnectionForJointElement connectionForJointElement,
            IReadOnlyList<JointElement> jointElements,
            out JointElement alignedJointElement
        )
        {
            foreach (var jointElement in jointElements)
            {
                var trunkLength = GetTrunkLength(jointElement);

                // Thanks to short-circuit evaluation, the rotation variation is only searched for
                // elements whose sizes verify.
                if (jointElement.VerifyTraceSizes(Distance.CreateOrThrow(trunkLength / 2.0), connectionForJointElement, true) &&
                    jointElement.TryGetFirstRelocatedRotationVariationForFromSide(connectionForJointElement, out alignedJointElement))
                    return true;
            }

            alignedJointElement = default;
            return false;
        }

        /// <summary>
        /// The grip position comes from the first joint element's trunk center. Nested instances
        /// are searched in order for one whose connection point at that position is a transverse
        /// incut point.
        /// </summary>
        private bool TryGetConnectionForJointElement(
            IRepositoryReadAccess readAccess,
            IReadOnlyList<JointElement> jointElements,
            IProduct workProduct,
            [MaybeNullWhen(false)] out ConnectionForJointElement targetConnectionForJointElement,
            [MaybeNullWhen(false)] out IReadOnlyList<JointElement> filteredJointElements
        )
        {
            targetConnectionForJointElement = null;
            filteredJointElements = null;

            // An empty list returns false before the precondition, which would otherwise throw on
            // First().
            if (jointElements.IsEmpty())
                return false;

            // Throws instead of returning false when the first element has no trunk center.
            Guard.ThrowIf.Precondition.Failed(jointElements.First().TryGetTrunkCenter(out var gripPosition), "Joint element cannot be transversely incut into trace");
            // The first instance that matches ends the search. If its filtered list is empty the
            // result is false, even when a later instance might have fitted.
            foreach (var trace in workProduct.NestedInstances)
            {
                if (_traceConnectionPointParametersProvider.TryGetConnectionPointForProductInstance(readAccess, trace.Id, gripPosition, out var connectionPointParameters)
                    && connectionPointParameters.ConnectionForJointElement is { } connectionForJointElement
                    && connectionForJointElement.IsTransverseIncutPoint())
                {
                    // Materialized, so the emptiness check and the later alignment loop see one
                    // fixed snapshot of the filter.
                    filteredJointElements = jointElements
                        .Where(item => item.CanBeUsedFor(connectionForJointElement, item.To, true))
                        .ToImmutableArray();

                    targetConnectionForJointElement = connectionForJointElement;
                    // The connection is assigned even when the result is false because no element
                    // fits.
                    return !filteredJointElements.IsEmpty();
                }
            }

            return false;
        }

        /// <summary>
        /// A trunk length equal to zero within epsilon is replaced by the From-to-To distance. From
        /// (0,0,0) and To (0,0.3,0) give 0.3.
        /// </summary>
        private static Distance GetTrunkLength(JointElement jointElement)
        {
            if (!jointElement.TrunkLength.Equals(Distance.Zero, Distance.Epsilon))
                return jointElement.TrunkLength;

            return jointElement.From.Position.DistanceTo(jointElement.To.Position);
        }

        /// <summary>
        /// Two elements count as the same when their From sides are geometrically equal and their
        /// trunk lengths agree within epsilon. The To positions are compared only through that
        /// derived length.
        /// </summary>
        private static bool SameJointElements(JointElement first, JointElement second)
        {
            if (!first.From.GeometryEquals(second.From))
                return false;

            return GetTrunkLength(first).Equals(GetTrunkLength(second), Distance.Epsilon);
        }
    }
}
