/*
 * Exposes only the resolving side of a components scope, as a stack-only ref struct that forwards
 * each Resolve call to that scope.
 */
namespace Eldeza.Api.Repository.Components;

internal readonly ref struct ComponentResolverAccess
{
    private readonly ComponentsScope _scope;

    public ComponentResolverAccess(ComponentsScope scope)
    {
        Guard.ThrowIf.Argument.IsNull(scope);
            
        _scope = scope;
    }
        
    public T Resolve<T>() where T : class => _scope.Resolve<T>();
}
