namespace Eldeza.Container;

/// <summary>
/// A resolve reactor to the components that can be cast to TService.
/// </summary>
public interface IResolveReactor<TService> : IResolveReactor;
