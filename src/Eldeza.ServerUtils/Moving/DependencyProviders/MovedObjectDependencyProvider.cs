/*
 * Builds, from a list of moved ids, a list of MovedObjectWithDependencies in which every entry
 * comes after the entries it depends on. Apply passes each id to one of two callbacks. The first
 * wraps the id with no dependencies. The second receives a family id, resolves the family through
 * the connection, and asks the injected family provider for that family's dependencies, passing it
 * the whole moved list. The collected entries are then sorted topologically, and an exception is
 * thrown when some entry cannot be placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using Prisarix.Extensions;

namespace Eldeza.ServerUtils.Moving.DependencyProviders
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class MovedObjectDependencyProvider : IMovedObjectDependencyProvider
    {
        private readonly IMovedFamilyDependencyProvider _movedFamilyDependencyProvider;

        public MovedObjectDependencyProvider(IMovedFamilyDependencyProvider movedFamilyDependencyProvider)
        {
            Guard.ThrowIf.Argument.IsNull(movedFamilyDependencyProvider, nameof(movedFamilyDependencyProvider));

            _movedFamilyDependencyProvider = movedFamilyDependencyProvider;
        }

        public ConstantList<MovedObjectWithDependencies> GetOrderedMovedObjectsWithDependencies(ConstantList<ProductInstanceOrFamilyId> movedObjects, IRepositoryReadAccess connection)
        {
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
            Guard.ThrowIf.Argument.IsStructNotInitialized(movedObjects.IsValid, nameof(movedObjects));

            // The capacity matches the input count, but the list can end up shorter because
            // unresolved families add nothing.
            var movedFamiliesWithDependencies = new List<MovedObjectWithDependencies>(movedObjects.Count);

            using var enumerator = movedObjects.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var movedObject = enumerator.Current;
                // The first callback ignores its argument and wraps the current id with an empty
                // dependency list.
                movedObject.Apply(_ =>
                {
                    movedFamiliesWithDependencies.Add(new MovedObjectWithDependencies(movedObject));
                }, familyId =>
                {
                    // A family id the connection cannot resolve is skipped silently, so it takes
                    // no part in the ordering.
                    if (!connection.TryGetPredefinedFamily(familyId, out var family))
                        return;

                    // The family provider receives the whole moved list, not only this family's
                    // id.
                    movedFamiliesWithDependencies.Add(_movedFamilyDependencyProvider.GetMovedFamilyDependencies(family, movedObjects, connection));
                });
            }

            return OrderObjectsWithDependencies(movedFamiliesWithDependencies);
        }

        /// <summary>
        /// Kahn's topological sort. Example: A depends on B, and B depends on nothing. The counts
        /// are A=1 and B=0, so B is queued and emitted first. That drops A's count to 0, so A is
        /// queued and emitted next, giving B, A.
        /// </summary>
        private ConstantList<MovedObjectWithDependencies> OrderObjectsWithDependencies(List<MovedObjectWithDependencies> objectsWithDependencies)
        {
            // ToDictionary throws when two entries share an Id, so a duplicated moved id fails
            // here.
            var objectsById = objectsWithDependencies.ToDictionary(o => o.Id);

            // Holds, for each entry, how many of its dependencies have not yet been emitted.
            var dependenciesById = new Dictionary<ProductInstanceOrFamilyId, int>(objectsWithDependencies.Count);
            // The reverse edges: for each dependency id, the entries that wait on it. A dependency
            // listed twice is added twice and is also counted twice, so the two stay in step.
            var dependentObjectsById = new Dictionary<ProductInstanceOrFamilyId, List<ProductInstanceOrFamilyId>>(objectsWithDependencies.Count);

            foreach (var objectWithDependencies in objectsWithDependencies)
            {
                dependenciesById.TryAdd(objectWithDependencies.Id, 0);
                foreach (var dependencyId in objectWithDependencies.Dependencies)
                {
                    dependentObjectsById.GetOrAdd(dependencyId, () => new List<ProductInstanceOrFamilyId>()).Add(objectWithDependencies.Id);
                    var dependenciesCount = dependenciesById.GetOrAdd(objectWithDependencies.Id, () => 0);
                    dependenciesById[objectWithDependencies.Id] = dependenciesCount + 1;
                }
            }

            // The queue is filled in input order, so entries that start with no dependencies keep
            // their relative input order.
            var queue = new Queue<ProductInstanceOrFamilyId>();

            foreach (var objectWithDependencies in objectsWithDependencies)
            {
                if (dependenciesById[objectWithDependencies.Id] == 0)
                    queue.Enqueue(objectWithDependencies.Id);
            }


            var orderedObjectsBuilder = ConstantList.CreateBuilder<MovedObjectWithDependencies>(objectsWithDependencies.Count);
            while (queue.TryDequeue(out var movedObject))
            {
                orderedObjectsBuilder.Add(objectsById[movedObject]);

                if (dependentObjectsById.TryGetValue(movedObject, out var dependentObjects))
                {
                    foreach (var dependent in dependentObjects)
                    {
                        // Emitting an object removes one pending dependency from each dependent,
                        // and a dependent is queued once its count reaches zero.
                        dependenciesById[dependent]--;
                        if (dependenciesById[dependent] == 0)
                            queue.Enqueue(dependent);
                    }
                }
            }

            // This triggers on a cycle, including a self-dependency. It also triggers on a
            // dependency id that is not itself an entry, because such an id is never dequeued and
            // its dependents never reach zero.
            if (orderedObjectsBuilder.Count != objectsWithDependencies.Count)
                throw new ArgumentException($"Cyclic dependencies found");

            return orderedObjectsBuilder.MoveToConstant();
        }
    }
}
