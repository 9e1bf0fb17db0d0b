/*
 * Closes ConcurrentSpecificStandardProductDataProvider over ILevel without adding members,
 * carrying a per-project lifetime-scope attribute.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.ServerUtils.ProgramRepository.Products;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentLevelStandardProductDataProvider : ConcurrentSpecificStandardProductDataProvider<ILevel>
{ }
