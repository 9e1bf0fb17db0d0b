/*
 * Lists the constructions in a view's model that objects can be bound to, and says which of them
 * is the view's current construction. The view and its product are read in one connection, and the
 * product is found through the view id's ModelId. Every construction in the root construction's
 * tree becomes a candidate.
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
	using Prisarix.Collections.WriteProtected.Constant.List;
	using Prisarix.Common.Guard;

	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentSelectViewCurrentConstructionCandidatesCommandHandler : IConcurrentRepositoryCommandHandler<ViewCurrentConstructionCandidates, SelectViewCurrentConstructionCandidatesCommand>
	{
		private readonly IConcurrentRepository _repository;

		public ConcurrentSelectViewCurrentConstructionCandidatesCommandHandler(IConcurrentRepository repository)
		{
			Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
			_repository = repository;
		}

		public bool TryHandle(SelectViewCurrentConstructionCandidatesCommand input, out ViewCurrentConstructionCandidates output)
		{
			Guard.ThrowIf.Argument.IsNull(input, nameof(input));
			using(IRepositoryReadConnection connection = _repository.ReadConnection())
			{
				// A missing view or product yields Empty with false. A product without a root
				// construction yields Empty with true, so only false signals missing input.
				if(!connection.TryGetProductView(input.ViewId, out IReadOnlyProductView view) ||
					!connection.TryGetProduct(input.ViewId.ModelId, out IReadOnlyProduct product))
				{
					output = ViewCurrentConstructionCandidates.Empty;
					return false;
				}
				if(!product.TryGetRootConstruction(out IReadOnlyProductInstance? rootConstruction))
				{
					output = ViewCurrentConstructionCandidates.Empty;
					return true;
				}
				ConstantList<ConstructionCandidate> candidates = ConstructionCandidates.SelectBindingCandidates(rootConstruction.SelectConstructionsInTree());
				ProductInstanceId viewCurrentConstructionId = ConstructionViewFamilies.GetCurrentConstructionId(view);
				// The view's current construction is reported only when it appears among the
				// candidates. Otherwise the result is None, so an id outside this tree is not
				// passed on.
				Optional<ProductInstanceId> outputConstructionId = FindAmongCandidates(candidates, viewCurrentConstructionId);
				output = new ViewCurrentConstructionCandidates(candidates, outputConstructionId);
				return true;
			}
		}

		/// <summary>
		/// Searches the candidates linearly by id and returns the given id on the first match. An
		/// empty list, or no match, gives None.
		/// </summary>
		private static Optional<ProductInstanceId> FindAmongCandidates(ConstantList<ConstructionCandidate> candidates, ProductInstanceId constructionId)
		{
			foreach(ConstructionCandidate candidate in candidates)
			{
				if(candidate.ConstructionId==constructionId)
					return constructionId;
			}
			return Optional<ProductInstanceId>.None;
		}
	}
}
