/*
 * Holds a product dependency cycle as an ordered list of ids whose closing edge back to the first
 * id is left implicit. Traverse walks the edges in order and passes each one to a callback that
 * may stop the walk.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.ProductCyclicDependency;

public readonly struct ProductsCycleNotClosed
{
	public ProductsCycleNotClosed(ConstantList<ModelId> productIds)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(productIds.IsValid);
		// A trailing copy of the first id is rejected because Traverse adds the closing edge
		// itself.
		Guard.ThrowIf.Precondition.Failed(
			productIds.Count >= 2 && !productIds[0].Equals(productIds.Last()),
			$"Cycle must have at least two elements and the first element must not be duplicated in the end"
		);

		ProductIds = productIds;
	}

	public ConstantList<ModelId> ProductIds { get; }

	public void Traverse<TContext>(
		Func<ProductDependency, TContext, ProductsCycleTraverseControlFlowStatement> traverseFlowController,
		TContext context
	)
	{
		Guard.ThrowIf.Argument.IsNull(traverseFlowController);

		for (var i = 0; i < ProductIds.Count; ++i)
		{
			var productId = ProductIds[i];
			// The last id wraps to the first: for [A, B, C] the edges are A→B, B→C and C→A, as
			// many edges as ids.
			var nextProductId = i + 1 == ProductIds.Count ? ProductIds[0] : ProductIds[i + 1];
			var dependency = new ProductDependency(productId, nextProductId);
			var controlFlow = traverseFlowController(dependency, context);

			// Only Break ends the walk early; any other returned value moves on to the next edge.
			if (controlFlow == ProductsCycleTraverseControlFlowStatement.Break)
				return;
		}
	}
}
