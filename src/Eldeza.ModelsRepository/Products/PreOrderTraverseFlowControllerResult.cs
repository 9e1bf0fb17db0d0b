/*
 * Result that a pre-order traversal callback returns. It is either a bare control statement or
 * additional data for the current node, and supplying data fixes the statement to
 * SetAdditionalDataToCurrentAndVisitNestedNodes.
 */
namespace Eldeza.ModelsRepository.Products;

public sealed class PreOrderTraverseFlowControllerResult<TAdditionalData>
{
  internal PreOrderTraverseFlowControllerResult(PreOrderTraverseWithAdditionalDataControlFlowStatement statement)
  {
    Statement = statement;
  }

  internal PreOrderTraverseFlowControllerResult(TAdditionalData data) : this(PreOrderTraverseWithAdditionalDataControlFlowStatement.SetAdditionalDataToCurrentAndVisitNestedNodes)
  {
    Guard.ThrowIf.Argument.IsNull(data, nameof(data));
    AdditionalData = data;
  }

  public PreOrderTraverseWithAdditionalDataControlFlowStatement Statement { get; }

  public TAdditionalData? AdditionalData { get; }
}
