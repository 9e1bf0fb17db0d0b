/*
 * Collects the product instances that match a predicate, walking each root instance in preorder
 * and keeping matches in visit order.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.Implementation.Products;
using Eldeza.ModelsRepository.Objects.Implementation;
using Eldeza.ModelsRepository.Products;


namespace Eldeza.ModelsRepository.Objects.Implementation.Products
{
	internal static class ProductInstancesSelector
	{
		public static List<IProductInstance> Select(IEnumerable<IProductInstance> rootInstances, Predicate<IReadOnlyProductInstance> selectPredicate, bool inherit)
		{
			Guard.ThrowIf.Argument.IsNull(rootInstances, nameof(rootInstances));
			Guard.ThrowIf.Argument.IsNull(selectPredicate, nameof(selectPredicate));

			var selected = new List<IProductInstance>();

			// One traverser is reused for every root.
			var productTraversal = new ProductTraverser();

			foreach (IProductInstance rootInstance in rootInstances)
			{
				productTraversal.PreorderTraversal(rootInstance.AsReadOnly(), node =>
				{
					// Nodes that are not product instances are never tested, but they still return
					// the same traversal choice as other nodes.
					var instance = node as IProductInstance;

					if (instance is not null && selectPredicate(instance.AsReadOnly()))
						selected.Add(instance);

					// With inherit false, every visit returns BreakTraverse, so only the nodes
					// reached before the traversal stops are tested. Nothing removes duplicates,
					// so an instance reached from two roots is added once for each visit.
					return inherit ? PreOrderTraverseControlFlowStatement.VisitNestedNodes : PreOrderTraverseControlFlowStatement.BreakTraverse;
				}, null);
			}

			return selected;
		}
	}
}
