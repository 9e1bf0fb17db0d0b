/*
 * Empty marker types act as identity-only tokens, which DependenciesContext maps to dependency
 * controllers.
 */
using Eldeza.Pipeline.Building;


namespace Eldeza.Pipeline.Implementation.Building
{
    internal sealed class Dependency<TBlock> : IDependency<TBlock>
    {
    }
    
    
    internal sealed class DependencyWithUpdatedState<TBlock> : IDependencyWithUpdatedState<TBlock>
    {
    }
}
