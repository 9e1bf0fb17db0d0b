/*
 * Closes ConcurrentSpecificStandardProductDataProvider over IBuilding without adding members,
 * carrying a per-project lifetime-scope attribute.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Building;

namespace Eldeza.ServerUtils.ProgramRepository.Products;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentBuildingStandardProductDataProvider : ConcurrentSpecificStandardProductDataProvider<IBuilding>
{ }
