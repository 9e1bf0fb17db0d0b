/*
 * Works out which products would block deprecating a product, and carries out deprecation. Both
 * rely on the injected provider's available backward references. GetBlockingProducts collects the
 * available products that contain instances of the product. DeprecateWithInstances removes those
 * instances and only then marks the product by adding the deprecated family.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Extensions;

// The members of this class are thread-safe for reading only if the underlying API is thread safe for reading
namespace Eldeza.ModelsRepository.Implementation.Products;

/// <summary>
/// Implements a concurrent product deprecator.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductDeprecator : IConcurrentProductDeprecator
{
	/// <summary>
	/// Shared per project scope, and every lookup here delegates to it.
	/// </summary>
	private readonly IConcurrentBackwardReferenceProvider _backwardReferenceProvider;

	/// <summary>
	/// Creates an instance of <see cref="ConcurrentProductDeprecator"/>.
	/// </summary>
	public ConcurrentProductDeprecator(IConcurrentBackwardReferenceProvider backwardReferenceProvider)
	{
		Guard.ThrowIf.Argument.IsNull(backwardReferenceProvider);
		_backwardReferenceProvider = backwardReferenceProvider;
	}

	/// <inheritdoc />
	public ConstantSet<ProductId> GetBlockingProducts(IReadOnlyProduct product,
		IRepositoryReadAccess repositoryAccess)
	{
		Guard.ThrowIf.Argument.IsNull(product);
		Guard.ThrowIf.Argument.IsNull(repositoryAccess);

		IEnumerable<IReadOnlyProductInstance> productInstances = _backwardReferenceProvider
			.GetTopLevelBackwardReferences(product, repositoryAccess, ObjectAccessStrategy.Available);

		ConstantSet<ProductId>.Builder builder = ConstantSet.CreateBuilder<ProductId>();

		foreach (IReadOnlyProductInstance productInstance in productInstances)
		{
			// The containing product is found through the data object's model id, and products
			// that are no longer available are skipped.
			ModelId modelId = productInstance.Id.DataObjectId.ModelId;
			if (repositoryAccess.TryGetProduct(modelId,
				    out IReadOnlyProduct? blockingProduct, ObjectAccessStrategy.Available))
			{
				// The builder is a set, so a product containing several instances is listed once.
				builder.Add(blockingProduct.Id);
			}
		}

		// MoveToConstant hands the builder's contents to the returned constant set.
		return builder.MoveToConstant();
	}

	/// <inheritdoc />
	public void DeprecateWithInstances(IProduct product, IRepositoryAccess repositoryAccess)
	{
		Guard.ThrowIf.Argument.IsNull(product);
		Guard.ThrowIf.Argument.IsNull(repositoryAccess);

		// Each available using instance is removed, and the boolean result of the removal is
		// ignored.
		_backwardReferenceProvider.GetTopLevelBackwardReferences(product.AsReadOnly(), repositoryAccess.ReadAccess, ObjectAccessStrategy.Available)
			.Select(i => i.Id)
			.ForEach(id => repositoryAccess.TryRemoveAvailableProductInstance(id));
		// Adding this family is what marks the product deprecated.
		product.GetOrAddFamily<IDeprecatedObject>();
	}
}
