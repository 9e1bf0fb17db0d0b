namespace Eldeza.Container.Implementation;

/// <summary>
/// Owns the root lifetime; disposing it disposes every lifetime and the container.
/// </summary>
internal sealed class RootLifetimeManager : IRootLifetimeManager
{
    private readonly AsyncLifetime _rootLifetime;

    internal RootLifetimeManager(AsyncLifetime rootLifetime)
    {
        Guard.ThrowIf.Argument.IsNull(rootLifetime);
        _rootLifetime = rootLifetime;
    }

    public IAsyncLifetime RootLifetime => _rootLifetime;

    public ValueTask DisposeAsync() => _rootLifetime.DisposeAsync();
}
