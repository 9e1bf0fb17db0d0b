/*
 * Builds a chain of calculation-block registrations that each map a RepositoryObjectId to an
 * optional TData value, and turns the end of that chain into one block that yields a whole
 * collection. Each filtering or projecting call leaves the current builder unchanged. It returns a
 * new builder around a registration derived from the current one, with the same calculation block
 * storage. The aggregated registration joins the per-object registration with the description
 * storage's product provider and its id-mapping provider.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BasicBlocks;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;
using Prisarix.Common.Guard;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building;

internal sealed class ProductContentSelectorPipelineBuilder<TData> : IProductContentSelectorPipelineBuilder<TData>
{
	public ProductContentSelectorPipelineBuilder(
		IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>> registration,
		ICalculationBlockStorage calculationBlockStorage)
	{
		// Both dependencies are fixed at construction, and every derived builder passes the same
		// storage along, so each step of one chain is built against one storage instance.
		_registration = registration.ThrowIfNull();
		_calculationBlockStorage = calculationBlockStorage.ThrowIfNull();
	}

	public IProductContentSelector<TData> Where(Func<TData, bool> predicate)
	{
		predicate.ThrowIfNull();

		var newRegistration = _registration.WithWhere(predicate, _calculationBlockStorage);
		// Where keeps the element type, so the new builder has the same TData argument; Select
		// below switches it to TSelectedData.
		return new ProductContentSelectorPipelineBuilder<TData>(newRegistration, _calculationBlockStorage);
	}

	public IProductContentSelector<TData> WhereLightWeight(Func<TData, bool> predicate)
	{
		predicate.ThrowIfNull();

		var newRegistration = _registration.WithLightweightWhere(predicate, _calculationBlockStorage);
		return new ProductContentSelectorPipelineBuilder<TData>(newRegistration, _calculationBlockStorage);
	}

	public IProductContentSelector<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector)
	{
		selector.ThrowIfNull();

		var newRegistration = _registration.WithSelect(selector, _calculationBlockStorage);
		return new ProductContentSelectorPipelineBuilder<TSelectedData>(newRegistration, _calculationBlockStorage);
	}

	public IProductContentSelector<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector)
	{
		selector.ThrowIfNull();

		var newRegistration = _registration.WithLightweightSelect(selector, _calculationBlockStorage);
		return new ProductContentSelectorPipelineBuilder<TSelectedData>(newRegistration, _calculationBlockStorage);
	}

	public IRegistration<IConcurrentCalculationBlock<None, IReadOnlyCollection<TData>>, None, IReadOnlyCollection<TData>>
		GetAggregatedBlockRegistration(IDescriptionBlockStorage blockStorage)
	{
		// The returned block takes no input (None) and produces a read-only collection of TData
		// instead of one optional value per object.
		blockStorage.ThrowIfNull();

		var productsInRepositoryProviderRegistration = blockStorage.GetProductsInRepositoryProviderRegistration();
		var fullIdProviderRegistration = blockStorage.GetModelIdToRepositoryObjectIdProviderRegistration();

		// The three registrations after the lambda reach its parameters in the same order as the
		// trailing generic type arguments, so both lists must be changed together.
		// DeclareDependency registers each one with the context before the collector receives it.
		return _calculationBlockStorage.GetBlock<IConcurrentCalculationBlock<None, IReadOnlyCollection<TData>>, None, IReadOnlyCollection<TData>, IRegistration<IConcurrentProductsInRepositoryProvider, None, IReadOnlyCollection<ModelId>>, IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>>, IRegistration<IConcurrentModelIdToRepositoryObjectIdProvider, ModelId, RepositoryObjectId>>(
			(context, productsInRepositoryRegistration, productDescriptionProviderRegistration, fullIdRegistration) =>
				new ConcurrentRepositoryProductDescriptionsCollector<TData>(
					context.DeclareDependency(productsInRepositoryRegistration),
					context.DeclareDependency(productDescriptionProviderRegistration),
					context.DeclareDependency(fullIdRegistration)),
			productsInRepositoryProviderRegistration, _registration, fullIdProviderRegistration);
	}

	/// <summary>
	/// Registration of the last step in the chain. Where and Select derive new ones from it, and
	/// GetAggregatedBlockRegistration feeds it to the collector.
	/// </summary>
	private readonly IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>>
		_registration;

	private readonly ICalculationBlockStorage _calculationBlockStorage;
}
