using System;

namespace Eldeza.Container.Implementation;

/// <summary>
/// A lifetime failed to start; when disposing the half-built lifetime failed too, both errors are
/// kept.
/// </summary>
public sealed class LifetimeCreationException : AggregateException
{
    public LifetimeCreationException(Exception creationException)
        : base("Lifetime creation failed", creationException)
    {
    }

    public LifetimeCreationException(Exception creationException, Exception disposeException)
        : base("Lifetime creation failed and the lifetime could not be disposed", creationException, disposeException)
    {
    }
}
