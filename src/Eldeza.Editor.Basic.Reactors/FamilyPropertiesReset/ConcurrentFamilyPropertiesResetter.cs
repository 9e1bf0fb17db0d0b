/*
 * Runs a family properties reset through the executor that is registered for the requested
 * strategy type. The constructor indexes every injected executor by its ResetStrategyType in a
 * constant dictionary. ResetProperties looks that executor up by its type argument and hands the
 * family to it. One instance is shared per project lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System;
using System.Collections.Generic;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentFamilyPropertiesResetter<TFamily> : IConcurrentFamilyPropertiesResetter<TFamily> where TFamily : class, IPredefinedFamilyFacade
    {
        private readonly ConstantDictionary<Type, IFamilyPropertiesResetStrategyExecutor<TFamily>> _resetStrategyExecutors;

        public ConcurrentFamilyPropertiesResetter(IEnumerable<IFamilyPropertiesResetStrategyExecutor<TFamily>> strategyExecutors)
        {
            Guard.ThrowIf.Argument.IsNull(strategyExecutors, nameof(strategyExecutors));

            // The map is built once from the injected sequence, keyed by each executor's
            // ResetStrategyType.
            _resetStrategyExecutors = strategyExecutors
                .ToConstantDictionary(executor => executor.ResetStrategyType, executor => executor);
        }

        /// <inheritdoc />
        public void ResetProperties<TResetStrategy>(PredefinedFamily<TFamily> family)
            where TResetStrategy : IFamilyPropertiesResetStrategy<TFamily>
        {
            // The key is the exact closed type of TResetStrategy, not a base type or an interface,
            // so an executor must report that same type to be found.
            _resetStrategyExecutors[typeof(TResetStrategy)].ResetProperties(family);
        }
    }
}
