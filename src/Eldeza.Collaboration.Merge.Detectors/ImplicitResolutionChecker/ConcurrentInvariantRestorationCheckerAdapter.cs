/*
 * Lets callers treat a restoration checker for one violation type as a non-generic adapter, so
 * checkers for different types can sit in one collection. The adapter reports its violation type
 * and forwards each call to the typed checker after casting the violation.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Detectors.ImplicitResolutionChecker;

internal sealed class ConcurrentInvariantRestorationCheckerAdapter<TInvariantViolation> : IConcurrentInvariantRestorationCheckerAdapter
   where TInvariantViolation : IInvariantViolation
{
   private readonly IConcurrentInvariantRestorationChecker<TInvariantViolation> _restorationChecker;

   public ConcurrentInvariantRestorationCheckerAdapter(IConcurrentInvariantRestorationChecker<TInvariantViolation> restorationChecker)
   {
      Guard.ThrowIf.Argument.IsNull(restorationChecker, nameof(restorationChecker));

      _restorationChecker = restorationChecker;
   }

   /// <summary>
   /// The owning checker uses this value as the dictionary key when routing violations.
   /// </summary>
   public Type InvariantType => typeof(TInvariantViolation);

   public bool InvariantRestored(IMergeRepositoryReadAccess readAccess, IInvariantViolation conflict)
   {
      Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
      Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

      // The cast throws InvalidCastException unless conflict is a TInvariantViolation, so each
      // violation must reach the adapter whose InvariantType matches it.
      return _restorationChecker.InvariantRestored(readAccess, (TInvariantViolation)conflict);
   }
}
