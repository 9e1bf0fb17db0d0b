/*
 * Holds the shared state of one pipeline build. It maps registration tokens to their data and
 * records the order in which data reports instantiation. It also assigns each block a priority one
 * above its highest dependency and hands out per-block work counters when counting is enabled. The
 * instantiation list is shared by all threads and appended under a lock. A per-thread set keeps
 * the same data from being recorded twice by one thread.
 */
using System;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Eldeza.Pipeline.Building;
using Eldeza.Pipeline.Implementation.Diagnostics;


namespace Eldeza.Pipeline.Implementation.Building
{
    internal sealed class RegistrationContext
    {
        private readonly ConcurrentPipelineWorkCountersRegistry? _workCounters;
        private readonly Dictionary<IRegistration, IRegistrationData> _registrations = new();
        private readonly List<IRegistrationData> _instantiationOrder = new();
        /// <summary>
        /// Keyed by block object; each block is expected to receive a priority once, which the
        /// debug assertion in AssignPriorityToBlock checks.
        /// </summary>
        private readonly Dictionary<object, BlockPriority> _assignedPriorities = new();
        /// <summary>
        /// Each thread gets its own set, created on its first RegisterInstantiation call.
        /// </summary>
        private readonly ThreadLocal<HashSet<IRegistrationData>> _instantiatedData = new();

        public RegistrationContext(ConcurrentPipelineWorkCountersRegistry? workCounters)
        {
            _workCounters = workCounters;
        }


        public void AddRegistration(IRegistration registration, IRegistrationData data)
        {
            Guard.ThrowIf.Argument.IsNull(registration, nameof(registration));
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            // A registration token can be added only once; a second add throws
            // InvalidOperationException.
            ThrowIfRegistrationAlreadyExist(registration);
            
            _registrations.Add(registration, data);
        }


        public IRegistrationData GetRegistrationData(IRegistration registration)
        {
            Guard.ThrowIf.Argument.IsNull(registration, nameof(registration));
            ThrowIfRegistrationDataNotFound(registration);
            
            return _registrations[registration];
        }


        public IEnumerable<(IRegistration, IRegistrationData)> GetAllRegistrations() =>
            _registrations.Select(pair => (pair.Key, pair.Value));


        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public IReadOnlyCollection<IRegistrationData> GetInstantiationOrder() => _instantiationOrder;


        /// <summary>
        /// The priority is 0 with no or empty dependency priorities, otherwise the maximum plus
        /// one: dependencies at [0, 2] give 3. If the block already has a priority and the
        /// assertion is compiled out, TryAdd keeps the stored value, but the newly computed one is
        /// still returned.
        /// </summary>
        public BlockPriority AssignPriorityToBlock(object block, IReadOnlyList<BlockPriority>? dependenciesPriorities)
        {
            Guard.ThrowIf.Argument.IsNull(block, nameof(block));

            Debug.Assert(!_assignedPriorities.ContainsKey(block));
            var newPriority = (BlockPriority)(
                dependenciesPriorities == null || dependenciesPriorities.Count == 0
                ? 0
                : dependenciesPriorities.Select(p => (int)p).Max() + 1);
            
            _ = _assignedPriorities.TryAdd(block, newPriority);
            return newPriority;
        }


        public void RegisterInstantiation(IRegistrationData data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            Debug.Assert(!data.InstanceOrNull.HasValue);

            var instantiatedData = _instantiatedData.IsValueCreated
                ? _instantiatedData.Value!
                : _instantiatedData.Value = new HashSet<IRegistrationData>();
            
            // A repeat call with the same data on the same thread returns here without touching
            // the order.
            if(!instantiatedData.Add(data))
                return;

            // Appends are serialized because the list is shared by all threads.
            lock(_instantiationOrder)
                _instantiationOrder.Add(data);
        }


        /// <summary>
        /// The work counters of a block being instantiated; none when the pipeline counts no work.
        /// </summary>
        public ConcurrentPipelineBlockWorkCounters? CreateBlockCounters(string blockName) =>
            _workCounters?.CreateBlockCounters(blockName);


        private void ThrowIfRegistrationAlreadyExist(IRegistration registration)
        {
            if(_registrations.ContainsKey(registration))
                throw new InvalidOperationException(
                    $"Registration {registration} already registered");
        }


        private void ThrowIfRegistrationDataNotFound(IRegistration registration)
        {
            if(!_registrations.ContainsKey(registration))
                throw new InvalidOperationException(
                    $"Registration {registration} not found");
        }
    }
}
