/*
 * Answers a mapping-candidates query against the concurrent repository. Within one read connection
 * it looks up the destination product, the product to map and a view. It then passes both products
 * and the view's current construction id to ConstructionMappingResolver.
 */
namespace Eldeza.Constructions.CommandHandlers
{
	using Eldeza.Constructions.Commands;
	using Eldeza.Core.Container.Attributes;
	using Eldeza.Core.Container.LifetimeScopes;
	using Eldeza.Functional;
	using Eldeza.ModelsRepository;
	using Eldeza.ModelsRepository.Connection;
	using Eldeza.ModelsRepository.DataProvider;
	using Eldeza.ModelsRepository.Products;
	using Eldeza.ModelsRepository.Views;
	using Eldeza.RepositoryCommands.Handlers.Base;
	using Prisarix.Common.Guard;

	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentSelectConstructionMappingCandidatesCommandHandler : IConcurrentRepositoryCommandHandler<Optional<ConstructionMappingResolution>, SelectConstructionMappingCandidatesCommand>
	{
		private readonly IConcurrentRepository _repository;

		public ConcurrentSelectConstructionMappingCandidatesCommandHandler(IConcurrentRepository repository)
		{
			Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
			_repository = repository;
		}

		public bool TryHandle(SelectConstructionMappingCandidatesCommand input, out Optional<ConstructionMappingResolution> output)
		{
			Guard.ThrowIf.Argument.IsNull(input, nameof(input));
			// Only the one view named by the command is read below.
			using(IRepositoryReadConnection _ = _repository.ReadConnection())
			{
				// The lookups short-circuit, so the first one that fails skips the rest. Output is
				// then None with false, and the caller cannot tell which of the three ids was
				// missing.
				if(!_.TryGetProduct(input.DestinationProductId, out IReadOnlyProduct destinationProduct) ||
					!_.TryGetProduct(input.ProductToMapId, out IReadOnlyProduct instanceProduct) ||
					!_.TryGetProductView(input.ViewId, out IReadOnlyProductView view))
				{
					output = Optional<ConstructionMappingResolution>.None;
					return false;
				}

				ProductInstanceId viewCurrentConstructionId = ConstructionViewFamilies.GetCurrentConstructionId(view);
				// Once all three lookups succeed the method returns true, whatever Optional the
				// resolver yields. False is reserved for missing input.
				output = ConstructionMappingResolver.ResolveMapping(destinationProduct, instanceProduct, viewCurrentConstructionId);
				return true;
			}
		}
	}
}
