/*
 * Runs every registered connection-to-trace handler, in list order, with the same write access and
 * the same pair of product instance ids. One aggregator exists for each project lifetime scope,
 * and it holds the handler list it was given at construction.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ServerUtils.Trace.ConnectToTraceHandler {
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal class ConcurrentConnectionToTraceHandlerAggregator : IConcurrentConnectionToTraceHandlerAggregator
    {
        private readonly IReadOnlyList<IConcurrentConnectionToTraceHandler> _connectionHandlers;

        public ConcurrentConnectionToTraceHandlerAggregator(IReadOnlyList<IConcurrentConnectionToTraceHandler> connectionHandlers) {
            Guard.ThrowIf.Argument.IsNull(connectionHandlers, nameof(connectionHandlers));
            _connectionHandlers = connectionHandlers;
        }

        /// <summary>
        /// An empty handler list makes this a no-op. If one handler throws, the loop stops and the
        /// later handlers are not called.
        /// </summary>
        public void ApplyAll(RepositoryWriteAccess writeAccess, ProductInstanceId instanceThatConnectedId, ProductInstanceId victimId) {
            // Indexing the IReadOnlyList avoids the enumerator that a foreach over the interface
            // would allocate.
            for (var i = 0; i < _connectionHandlers.Count; i++) {
                _connectionHandlers[i].Handle(writeAccess, instanceThatConnectedId, victimId);
            }
        }
    }
}
