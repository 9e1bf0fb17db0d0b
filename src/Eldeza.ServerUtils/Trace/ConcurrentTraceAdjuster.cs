/*
 * Holds the services for adjusting a trace: space-object cloning, axis reset and parametric
 * update. TryCloneTrace copies one trace into a target product's view. It passes a single clone
 * source with the identity transformation to the clone service. It then resolves the first
 * returned id back to a product instance through the same write access. Failure at either step is
 * reported as false rather than thrown.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ServerUtils.Cloning;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ServerUtils.Trace
{
    [IReadOnly]
    [InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentTraceAdjuster : IConcurrentTraceAdjuster
    {
        /// <summary>
        /// Used by TryCloneTrace. It returns the ids of the objects it created.
        /// </summary>
        private readonly ISpaceObjectCloneService _spaceObjectCloneService;
        private readonly IConcurrentTraceAxisResetter _traceAxisResetter;
        private readonly IConcurrentParametricUpdater _parametricUpdater;

        public ConcurrentTraceAdjuster(
            ISpaceObjectCloneService spaceObjectCloneService,
            IConcurrentTraceAxisResetter traceAxisResetter,
            IConcurrentParametricUpdater parametricUpdater
        )
        {
            Guard.ThrowIf.Argument.IsNull(spaceObjectCloneService, nameof(spaceObjectCloneService));
            Guard.ThrowIf.Argument.IsNull(traceAxisResetter, nameof(traceAxisResetter));
            Guard.ThrowIf.Argument.IsNull(parametricUpdater, nameof(parametricUpdater));

            _spaceObjectCloneService = spaceObjectCloneService;
            _traceAxisResetter = traceAxisResetter;
            _parametricUpdater = parametricUpdater;
        }

        /// <summary>
        /// Returns false when the clone service returns no ids, or when the first id does not
        /// resolve to a product instance. Only when it returns true is clonedTrace non-null.
        /// </summary>
        private bool TryCloneTrace(
            TargetProductInfo target,
            IProductInstance trace,
            RepositoryWriteAccess writeAccess,
            [MaybeNullWhen(false)] out IProductInstance clonedTrace
        )
        {
            // Assigned first so that both early-false paths leave the out value null, as
            // MaybeNullWhen(false) promises callers.
            clonedTrace = null;
            // The identity matrix keeps the clone at the source's position. The target view id is
            // given for both view arguments, so the clone is placed in that view.
            var results = _spaceObjectCloneService.CloneAndGetObjects(
                writeAccess,
                new CloningMultipleObjectsInfo(
                    ConstantList.Create(new CloneSourceInfo(new ProductInstanceOrFamilyId(trace.Id), TransformationMatrix.Identity)),
                    target.View.Id,
                    target.View.Id
                )
            );

            if (results.IsEmpty())
                return false;

            // Only one source was submitted, so the first id is taken as the clone of the trace.
            var clonedTraceId = results[0];
            return writeAccess.TryGetProductInstance(new ProductInstanceId(in clonedTraceId), out clonedTrace);
        }
    }
}
