/*
 * Resolves a conflict by restoring one product, looked up by id, through an injected restorer.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class RestoreProductResolver : IMergeConflictResolver<RestoreProductResolutionData>
{
	/// <summary>
	/// Injected restorer that performs the restore; this class only looks up the product and picks
	/// the strategy.
	/// </summary>
	private readonly IConcurrentDeprecatableRestorer _deprecatableRestorer;

	public RestoreProductResolver(IConcurrentDeprecatableRestorer deprecatableRestorer)
	{
		ThrowIf.Argument.IsNull(deprecatableRestorer, nameof(deprecatableRestorer));

		_deprecatableRestorer = deprecatableRestorer;
	}

	public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RestoreProductResolutionData resolutionData)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// ObjectAccessStrategy.Any is used for the lookup because the product to restore is
		// expected to be deprecated, and a stricter strategy might not return it.
		IProduct product = repositoryAccess.RepositoryAccess.GetProduct(resolutionData.ProductId, ObjectAccessStrategy.Any);

		// OnlyCurrent restores the product itself and not what hangs below it, and the write
		// goes through a cloning access.
		_deprecatableRestorer.Restore(repositoryAccess.RepositoryAccess.GetCloningRepositoryAccess(), product, DeprecatableRestoringStrategy.OnlyCurrent);
	}
}
