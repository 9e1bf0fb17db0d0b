namespace Eldeza.ServerUtils.ProgramRepository.Products;

using Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Collects products holding predefined ISystem families; all behavior comes from the generic base.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSystemStandardProductDataProvider
    : ConcurrentSpecificStandardProductDataProvider<ISystem>
{
}
