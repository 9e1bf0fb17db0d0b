/*
 * Fixes T to ISystem, so this provider collects only products containing ISystem families, one
 * instance per project scope.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSystemStandardProductDataProvider
    : ConcurrentSpecificStandardProductDataProvider<ISystem>
{
}
