/*
 * Dispatches a Restore request to the one specific restorer whose CanWorkWith accepts the object,
 * after null checks. The restorer collection is injected once and kept for the lifetime of this
 * instance.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.CodeConventions.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ModelsRepository;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
[InterceptorProxy()]
internal sealed class ConcurrentDeprecatableRestorer : IConcurrentDeprecatableRestorer
{
  private readonly IReadOnlyCollection<IConcurrentSpecificDeprecatableRestorer> _restorers;

  public ConcurrentDeprecatableRestorer(IReadOnlyCollection<IConcurrentSpecificDeprecatableRestorer> restorers)
  {
    Guard.ThrowIf.Argument.IsNull(restorers, nameof(restorers));
    _restorers = restorers;
  }

  public void Restore(ICloningRepositoryAccess access, IDeprecatable deprecatable, DeprecatableRestoringStrategy restoringStrategy = DeprecatableRestoringStrategy.WithNested)
  {
    Guard.ThrowIf.Argument.IsNull(deprecatable, nameof(deprecatable));
    Guard.ThrowIf.Argument.IsNull(access, nameof(access));
    // Arguments pass through unchanged, including the strategy; the chosen restorer decides what
    // each strategy means.
    GetRestorerOrThrow(deprecatable).Restore(access, deprecatable, restoringStrategy);
  }

  private IConcurrentSpecificDeprecatableRestorer GetRestorerOrThrow(IDeprecatable deprecatable)
  {
    // SingleOrDefault returns null when no restorer matches and throws InvalidOperationException
    // when two or more do. The registered restorers must therefore accept disjoint object types.
    var result = _restorers.SingleOrDefault(r => r.CanWorkWith(deprecatable));
    if (result is null)
    {
      throw new ArgumentException($"{nameof(deprecatable)}'s type is not allowed to be restored or reset");
    }
    return result;
  }
}
