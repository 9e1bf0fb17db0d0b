using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System.Linq;

namespace Eldeza.ServerUtils.Trace
{
    /// <summary>
    /// Registered once per project lifetime scope.
    /// </summary>
    [IReadOnly]
    [InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentTraceAxisResetter : IConcurrentTraceAxisResetter
    {
        /// <summary>
        /// Moves the axis so that its first interpolation point lies at the origin of the trace, and
        /// moves the trace's graphic model by the same amount, so the trace stays where it was.
        /// </summary>
        public void ResetTraceAxisToZero(IProductInstance trace)
        {
            Guard.ThrowIf.Argument.IsNull(trace, nameof(trace));

            var axisFamily = trace.GetPredefinedFamilyOrThrow<IAxis>();
            var graphicModelFamily = trace.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
            var start = axisFamily.Facade().InterpolationPoints[0];
            var backToOrigin = Position3D.Zero - start;

            axisFamily
                .EditableFacade()
                .SetProperty(axis => axis.InterpolationPoints, points => points.Select(point => point + backToOrigin).ToList());

            // The shift taken out of the axis goes inside the trace's own transformation, so each
            // point keeps its place in the space the trace is placed in.
            graphicModelFamily
                .EditableFacade()
                .SetProperty(model => model.Transformation,
                    transformation => transformation * new TransformationMatrix(start, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
        }
    }
}
