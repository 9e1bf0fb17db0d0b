/*
 * ConcurrentDataCache for CenteredTraceAxis, created once per matching project lifetime scope,
 * that compares old and new data by the contents of their axis.
 */
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentCenteredTraceAxisDataCache : ConcurrentDataCache<CenteredTraceAxis>
    {
        public ConcurrentCenteredTraceAxisDataCache(
            IConcurrentEventPublisher eventPublisher)
            : base(eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }

        /// <summary>
        /// Two values count as the same when their Axis sequences hold equal elements in the same
        /// order, compared with SequenceEqual. A reordered or differently sized axis therefore
        /// counts as a change, and null arguments throw.
        /// </summary>
        protected override bool IsDataSame(CenteredTraceAxis oldData, CenteredTraceAxis newData)
        {
            Guard.ThrowIf.Argument.IsNull(newData, nameof(newData));
            Guard.ThrowIf.Argument.IsNull(oldData, nameof(oldData));

            return newData.Axis.SequenceEqual(
                oldData.Axis);
        }
    }
}
