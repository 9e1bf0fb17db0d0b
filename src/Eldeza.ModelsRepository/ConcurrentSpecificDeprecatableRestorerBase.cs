/*
 * Base for type-specific restorers. The public Restore checks for nulls and checks that the
 * object's runtime type is assignable to T. It then casts the object and calls the typed abstract
 * Restore that subclasses implement.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;
using System;

namespace Eldeza.ModelsRepository;

internal abstract class ConcurrentSpecificDeprecatableRestorerBase<T> : IConcurrentSpecificDeprecatableRestorer
  where T : IRepositoryObject, IDeprecatable
{
  protected abstract void Restore(ICloningRepositoryAccess access, T @object,
    DeprecatableRestoringStrategy restoringStrategy = DeprecatableRestoringStrategy.WithNested);

  public bool CanWorkWith(IDeprecatable deprecatable)
  {
    Guard.ThrowIf.Argument.IsNull(deprecatable, nameof(deprecatable));
    // Uses the runtime type, so an object of any class implementing T matches even when its
    // declared type is only IDeprecatable.
    return deprecatable.GetType().IsAssignableTo(typeof(T));
  }

  public void Restore(ICloningRepositoryAccess access, IDeprecatable deprecatable,
    DeprecatableRestoringStrategy restoringStrategy = DeprecatableRestoringStrategy.WithNested)
  {
    Guard.ThrowIf.Argument.IsNull(deprecatable, nameof(deprecatable));
    Guard.ThrowIf.Argument.IsNull(access, nameof(access));
    if (!CanWorkWith(deprecatable))
    {
      throw new ArgumentException($"{nameof(deprecatable)}'s type does not match the restorer");
    }
    // The cast cannot fail here because CanWorkWith has just confirmed the runtime type.
    Restore(access, (T)deprecatable, restoringStrategy);
  }
}
