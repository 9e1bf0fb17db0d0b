/*
 * Fixes T to ITableViewProfile, so only products containing those families are collected, with one
 * instance per project scope.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.TableView;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewProfileProductDataProvider
    : ConcurrentSpecificStandardProductDataProvider<ITableViewProfile>
{
}
