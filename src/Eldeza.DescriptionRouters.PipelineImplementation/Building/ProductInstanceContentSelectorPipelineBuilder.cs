/*
 * Builds the per-ProductInstanceId variant of the content selector chain. The base class holds the
 * shared registration and storages, while this type supplies the provider lookup and the factory
 * for the next builder. Its aggregated registration produces a collection of TData for each
 * instance id, using the storage's instances-in-instance provider. Before collecting, the id set
 * is widened with the outer instance ids of every id, and a hash set removes duplicates.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building;

internal sealed class ProductInstanceContentSelectorPipelineBuilder<TData>
	: ProductInstanceContentSelectorPipelineBuilderBase<TData>, IProductInstanceContentSelectorPipelineBuilder<TData>
{
	public ProductInstanceContentSelectorPipelineBuilder(
		IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>> registration,
		ICalculationBlockStorage calculationBlockStorage,
		IDescriptionBlockStorage descriptionBlockStorage) : base(registration, calculationBlockStorage, descriptionBlockStorage)
	{
		descriptionBlockStorage.ThrowIfNull();
		calculationBlockStorage.ThrowIfNull();
		registration.ThrowIfNull();
	}

	/// <summary>
	/// Hands the base class the description storage's provider that maps a ModelId to a collection
	/// of instance ids.
	/// </summary>
	protected override IRegistration<IConcurrentCalculationBlock<ModelId, IReadOnlyCollection<ProductInstanceId>>, ModelId,
			IReadOnlyCollection<ProductInstanceId>>
		GetInstancesInProductProvider(IDescriptionBlockStorage blockStorage)
	{
		blockStorage.ThrowIfNull();
		return blockStorage.GetInstancesInProductProviderRegistration();
	}
	/// <summary>
	/// Produces the next builder around the given block, possibly with a new data type, and carries
	/// both storages over so every step of a chain shares them.
	/// </summary>
	protected override ProductInstanceContentSelectorPipelineBuilderBase<TNewData> CreateWithBlock<TNewData>(
		IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TNewData>>, ProductInstanceId, Optional<TNewData>> block)
	{
		block.ThrowIfNull();
		return new ProductInstanceContentSelectorPipelineBuilder<TNewData>(block, CalculationBlockStorage, DescriptionBlockStorage);
	}

	/// <summary>
	/// Implemented explicitly, so it can be called only through the
	/// IProductInstanceContentSelectorPipelineBuilder interface.
	/// </summary>
	IRegistration<IConcurrentCalculationBlock<ProductInstanceId, IReadOnlyCollection<TData>>, ProductInstanceId, IReadOnlyCollection<TData>>
		IProductInstanceContentSelectorPipelineBuilder<TData>.GetAggregatedBlockRegistration(IDescriptionBlockStorage blockStorage)
	{
		blockStorage.ThrowIfNull();

		IRegistration<IConcurrentCalculationBlock<ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>, ProductInstanceId,
			IReadOnlyCollection<ProductInstanceId>> instanceProviderRegistration = blockStorage.GetInstancesInInstanceProviderRegistration();

		return CalculationBlockStorage.GetBlock<IConcurrentCalculationBlock<ProductInstanceId, IReadOnlyCollection<TData>>, ProductInstanceId, IReadOnlyCollection<TData>, IRegistration<IConcurrentCalculationBlock<ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>, IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>>>(
			(context, instanceInsideInstanceProviderRegistration, instanceDescriptionProviderRegistration) =>
				new ConcurrentInstancesDescriptionsCollector<ProductInstanceId, TData>(
					context.DeclareDependency(instanceInsideInstanceProviderRegistration), context.DeclareDependency(instanceDescriptionProviderRegistration),
					ids =>
					{
						// Copying the ids into a HashSet keeps every original id and lets the
						// outer ids added next collapse. For example, two ids with the same top
						// instance add that top id once.
						ISet<ProductInstanceId> allIds = new HashSet<ProductInstanceId>(ids);
						allIds.AddRange(ids.SelectMany(GetEachOuterInstanceId));
						return allIds;
					}),
			instanceProviderRegistration, Registration);
	}

	/// <summary>
	/// Yields one or two ids. With a non-empty ContextId it yields the bottom instance id, then the
	/// top instance id of that bottom id. With an empty ContextId it yields only the top instance
	/// id of the given id.
	/// </summary>
	private static IEnumerable<ProductInstanceId> GetEachOuterInstanceId(ProductInstanceId id)
	{
		var currentId = id;
		if (!currentId.ContextId.IsEmpty())
		{
			currentId = currentId.GetBottomInstanceId();
			yield return currentId;
		}

		yield return currentId.GetTopInstanceId();
	}
}
