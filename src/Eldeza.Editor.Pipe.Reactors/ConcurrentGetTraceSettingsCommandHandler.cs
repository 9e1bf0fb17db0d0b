/*
 * Builds trace settings for a trace instance from three parts: its current system id, the
 * construction it is bound to, and a segment product id. Each call opens its own read connection.
 * The trace instance and the host product, which is the model of the instance's top object, must
 * both be found, otherwise the result is false. The segment comes from the first nested instance
 * for a repeater and from a preorder walk otherwise. When no segment is found, the result is
 * false.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.Geometry;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Guard;
using static Eldeza.Constructions.ConstructionTreeObjects;
using static Eldeza.Constructions.ConstructionNavigation;

namespace Eldeza.Editor.Pipe.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetTraceSettingsCommandHandler :
	IConcurrentRepositoryCommandHandler<TraceSettings, GetTraceSettingsCommand>
{
	private readonly IConcurrentRepository _repository;
	private readonly IProductTraverser _productTraverser;

	public ConcurrentGetTraceSettingsCommandHandler(IConcurrentRepository repository, IProductTraverser productTraverser)
	{
		ThrowIf.Argument.IsNull(repository, nameof(repository));
		ThrowIf.Argument.IsNull(productTraverser, nameof(productTraverser));
		_repository = repository;
		_productTraverser = productTraverser;
	}

	public bool TryHandle(GetTraceSettingsCommand input, [MaybeNullWhen(returnValue: false)] out TraceSettings output)
	{
		ThrowIf.Argument.IsNull(input, nameof(input));
		output = null;
		using var readConnection = _repository.ReadConnection();
		if(!readConnection.TryGetProductInstance(input.TraceInstanceId, out var traceProductInstance)
			|| !readConnection.TryGetProduct(input.TraceInstanceId.TopObjectId.ModelId, out var hostProduct))
		{
			return false;
		}
		var currentSystemId = traceProductInstance.GetCurrentSystemId();
		var constructionId = GetBoundConstructionInTree(hostProduct, traceProductInstance);
		
		IReadOnlyProduct? segment = null;
		
		if(traceProductInstance.Product.IsRepeater())
		{
			// First throws if the repeater has no nested instances.
			segment = traceProductInstance.Product.NestedInstances.First().Product;
		}
		else
		{
			// The id check lets the walk go past the root instance itself. When a descendant's
			// product is a repeater, the segment is set to the trace instance's own product and
			// the walk stops.
			_productTraverser.PreorderTraversal(traceProductInstance, 
				productInstance =>
				{
					var id = ((IRepositoryObject)productInstance).Id;
					if(id.Equals(traceProductInstance.Id.AsUntyped()))
					{
						return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
					}
					if(productInstance.GetProduct().IsRepeater())
					{
						segment = traceProductInstance.Product;
						return PreOrderTraverseControlFlowStatement.BreakTraverse;
					}
					return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
				});
		}

		if(segment is null)
		{
			return false;

		}

		output = new TraceSettings(new TraceSystemAndConstruction(currentSystemId, constructionId), segment.Id);
		return true;
	}

	private static ProductInstanceId GetBoundConstructionInTree(
		IReadOnlyProduct hostProduct,
		IReadOnlyProductInstance traceInstance)
	{
		// A bound construction is returned only if the host product's construction tree also
		// contains it; otherwise ProductInstanceId.Empty stands for no construction.
		var constructionIdFromBinding = ProductInstanceId.Empty;
		if(TryGetConstructionFromBinding(traceInstance, out constructionIdFromBinding)
			&& hostProduct.TryGetConstructionInTree(constructionIdFromBinding, out _))
		{
			return constructionIdFromBinding;
		}
		return ProductInstanceId.Empty;
	}
}
