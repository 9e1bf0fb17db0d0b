/*
 * Closes ConcurrentSpecificStandardProductDataProvider over IRoom without adding members, carrying
 * a per-project lifetime-scope attribute.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ServerUtils.ProgramRepository.Products;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRoomStandardProductDataProvider : ConcurrentSpecificStandardProductDataProvider<IRoom>
{ }
