using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace
{
    internal sealed partial class ConcurrentTraceCutter
    {
        /// <summary>
        /// The moved object has one grip: its owner is the moved joint element instance, and its joint elements are
        /// the ones whose trunk centre is the grip moved by the transformation (repeats dropped).
        /// </summary>
        private bool TryGetJointElements(
            ReadOnlyList<InstanceGrip> grips,
            TransformationMatrix transformationForGrips,
            RepositoryWriteAccess writeAccess,
            out IReadOnlyList<JointElement> jointElements,
            [MaybeNullWhen(false)] out IProductInstance movedJointElementProductInstance
        )
        {
            jointElements = [];
            movedJointElementProductInstance = null;

            if (grips.Count != 1 ||
                !writeAccess.TryGetProductInstance(new ProductInstanceId(grips[0].Id.GetTopInstanceId()), out movedJointElementProductInstance))
                return false;

            var movedGripPosition = transformationForGrips.Transform(grips[0].Location);
            var found = new List<JointElement>();
            foreach (var jointElement in _jointElementProductProvider.GetJointElements(writeAccess.ReadAccess, movedJointElementProductInstance.AsReadOnly()))
            {
                if (jointElement.TryGetTrunkCenter(out var trunkCenter) && trunkCenter.Equals(movedGripPosition, Meter.Epsilon) &&
                    !found.Any(item => SameJointElements(item, jointElement)))
                    found.Add(jointElement);
            }

            jointElements = found;
            return found.Count > 0;
        }

        /// <summary>
        /// Splits the trace around the aligned joint element's trunk (from its From side) and moves the joint element
        /// instance onto it; the aligned element is relocated from the instance's own (identity-placed) one, so its
        /// transformation is the instance's move.
        /// </summary>
        private bool TryTransverselyIncutElementToTrace(
            RepositoryWriteAccess writeAccess,
            TargetProductInfo target,
            IProductInstance movedJointElementProductInstance,
            ConnectionForJointElement connectionForJointElement,
            JointElement alignedJointElement,
            out ProductInstanceId traceId
        )
        {
            traceId = ProductInstanceId.Empty;

            var offsetAlongTrace = alignedJointElement.From.Position - connectionForJointElement.ConnectionPoint.Position;
            if (!_traceAdjuster.TrySplitTraceForIncut(target, connectionForJointElement, offsetAlongTrace, GetTrunkLength(alignedJointElement), writeAccess))
                return false;

            _productInstanceTransformer.TransformBy(movedJointElementProductInstance, alignedJointElement.Transformation);
            traceId = connectionForJointElement.TraceId;
            return true;
        }
    }
}
