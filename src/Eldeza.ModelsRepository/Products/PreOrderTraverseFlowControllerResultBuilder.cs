/*
 * Builds the three results a pre-order traversal callback can return: attach non-null data to the
 * current node and continue into its nested nodes, skip the node together with its subtree, or
 * stop the whole traversal.
 */
namespace Eldeza.ModelsRepository.Products
{
	public struct PreOrderTraverseFlowControllerResultBuilder<TAdditionalData>
	{
		public PreOrderTraverseFlowControllerResult<TAdditionalData> SetAdditionalDataToCurrentAndVisitNestedNodes(TAdditionalData data)
		{
			// Null data is rejected, so a result that carries data always holds a non-null value.
			Guard.ThrowIf.Argument.IsNull(data, nameof(data));
			return new PreOrderTraverseFlowControllerResult<TAdditionalData>(data);
		}

		public PreOrderTraverseFlowControllerResult<TAdditionalData> SkipCurrentWithNestedNodes()
		{
			return new PreOrderTraverseFlowControllerResult<TAdditionalData>(PreOrderTraverseWithAdditionalDataControlFlowStatement.SkipCurrentWithNestedNodes);
		}

		public PreOrderTraverseFlowControllerResult<TAdditionalData> BreakTraverse()
		{
			return new PreOrderTraverseFlowControllerResult<TAdditionalData>(PreOrderTraverseWithAdditionalDataControlFlowStatement.BreakTraverse);
		}
	}
}
