/*
 * Holds the shared counter check used by the mask and post-summation mask validators.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators
{
    internal static class ValidatorHelper
    {
        /// <summary>
        /// Returns true only if every given counter id is among the ids of the counters the
        /// provider supplies. For example, provider ids {1, 2} with input [2, 3] returns false at
        /// 3.
        /// </summary>
        internal static bool AreAllCountersValid(
            ReadOnlyList<InstanceId> counterIdentifiers,
            ITableViewGroupCountersProvider validCountersProvider)
        {
            // The struct list must be initialized; an initialized but empty list returns true.
            Guard.ThrowIf.Argument.IsStructNotInitialized(counterIdentifiers.IsValid, nameof(counterIdentifiers));
            Guard.ThrowIf.Argument.IsNull(validCountersProvider, nameof(validCountersProvider));

            // Valid ids are collected into a set once, before the loop, so the provider is queried
            // once per call.
            var validCounterIds = validCountersProvider.ProvideCounters().ToConstantSet(groupCounter => groupCounter.Id);
            foreach (var userCounterId in counterIdentifiers)
            {
                if (!validCounterIds.Contains(userCounterId))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
