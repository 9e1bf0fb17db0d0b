using Autofac;

namespace Eldeza.Container.Implementation;

/// <summary>
/// What the container needs of a lifetime: its Autofac scope and tag, its parent, and a place to
/// put the instances it must dispose.
/// </summary>
internal interface ILifetimeImplementation : ILifetime
{
    object LifetimeTag { get; }

    ILifetimeScope Scope { get; }

    ILifetimeImplementation? Parent { get; }

    /// <summary>
    /// Takes a disposable instance for disposal with the lifetime; false if it is not disposable.
    /// </summary>
    bool TryAddForDispose(object candidate);
}
