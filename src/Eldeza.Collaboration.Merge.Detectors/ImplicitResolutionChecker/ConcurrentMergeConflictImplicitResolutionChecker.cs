/*
 * Decides whether a merge conflict is already resolved by asking the restoration checker
 * registered for that conflict's runtime type. In the constructor, AdapterBuilder wraps each
 * injected checker in adapters built from ConcurrentInvariantRestorationCheckerAdapter<>. These
 * adapters are indexed by InvariantType, and the index is fixed from then on. ResolvedImplicitly
 * then does one dictionary lookup and one forwarded call.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Utils;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Detectors.ImplicitResolutionChecker;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentMergeConflictImplicitResolutionChecker : IConcurrentMergeConflictImplicitResolutionChecker
{
   private readonly IReadOnlyDictionary<Type, IConcurrentInvariantRestorationCheckerAdapter> _restorationCheckers;

   public ConcurrentMergeConflictImplicitResolutionChecker(IEnumerable<IConcurrentInvariantRestorationChecker> restorationCheckers)
   {
      Guard.ThrowIf.Argument.IsNull(restorationCheckers, nameof(restorationCheckers));

      // ToDictionary throws ArgumentException if two adapters report the same InvariantType, so at
      // most one checker may serve each violation type.
      _restorationCheckers =
         restorationCheckers.SelectMany(checker =>
            AdapterBuilder.BuildAdaptersWithSameGenericArgumentsAsObjectGenericInterface<IConcurrentInvariantRestorationChecker, IConcurrentInvariantRestorationCheckerAdapter>(
               checker,
               typeof(IConcurrentInvariantRestorationChecker<>),
               typeof(ConcurrentInvariantRestorationCheckerAdapter<>),
               checker))
         .ToDictionary(adapter => adapter.InvariantType);

      AdapterBuilder.ThrowIfNotSealedTypesHandled<IConcurrentInvariantRestorationCheckerAdapter>(_restorationCheckers);
   }

   public bool ResolvedImplicitly(IMergeRepositoryReadAccess readAccess, IMergeConflict conflict)
   {
      Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
      Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

      // A conflict that is not an IInvariantViolation returns false without a lookup. Otherwise
      // the lookup uses the exact runtime type, not a base type or an interface. The indexer
      // throws KeyNotFoundException when no adapter has that type as its key.
      return (conflict as IInvariantViolation) is IInvariantViolation invariantViolation
         && _restorationCheckers[conflict.GetType()].InvariantRestored(readAccess, invariantViolation);
   }
}
