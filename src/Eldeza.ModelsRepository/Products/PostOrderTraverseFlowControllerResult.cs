/*
 * Result objects that a post-order traversal callback returns to steer the walk. Each carries a
 * control statement and, depending on the statement, either data already known for the current
 * node or additional data to attach to it. The constructors are internal, so code outside this
 * assembly gets results only from the builder structs, whose factory methods pick the statement
 * that matches the payload.
 */
namespace Eldeza.ModelsRepository.Products;

public sealed class PostOrderTraverseFlowControllerResult<T>
{
  internal PostOrderTraverseFlowControllerResult(PostOrderTraverseControlFlowStatement statement)
  {
    Statement = statement;
  }

  /// <summary>
  /// Supplying data always sets AlreadyExistedDataForCurrentNode. The statement-only constructor
  /// leaves Data at the default for T.
  /// </summary>
  internal PostOrderTraverseFlowControllerResult(T data) : this(PostOrderTraverseControlFlowStatement.AlreadyExistedDataForCurrentNode)
  {
    Guard.ThrowIf.Argument.IsNull(data, nameof(data));
    Data = data;
  }

  public PostOrderTraverseControlFlowStatement Statement { get; }

  public T? Data { get; }
}

/// <summary>
/// Two-payload variant. Data holds existing data for the node and AdditionalData holds data to
/// attach before descending; each constructor sets at most one of them.
/// </summary>
public sealed class PostOrderTraverseFlowControllerResult<TAdditionalData, TData>
{
  internal PostOrderTraverseFlowControllerResult(PostOrderTraverseWithAdditionalDataControlFlowStatement statement)
  {
    Statement = statement;
  }

  internal PostOrderTraverseFlowControllerResult(TData data) : this(PostOrderTraverseWithAdditionalDataControlFlowStatement.AlreadyExistedDataForCurrentNode)
  {
    Guard.ThrowIf.Argument.IsNull(data, nameof(data));
    Data = data;
  }

  internal PostOrderTraverseFlowControllerResult(TAdditionalData data) : this(PostOrderTraverseWithAdditionalDataControlFlowStatement.SetAdditionalDataToCurrentAndVisitNestedNodes)
  {
    Guard.ThrowIf.Argument.IsNull(data, nameof(data));
    AdditionalData = data;
  }

  public PostOrderTraverseWithAdditionalDataControlFlowStatement Statement { get; }

  public TData? Data { get; }

  public TAdditionalData? AdditionalData { get; }
}

/// <summary>
/// Stateless builder: default(struct) is enough, and each call creates a new result object.
/// </summary>
public struct PostOrderTraverseFlowControllerResultBuilder<T>
{
  public PostOrderTraverseFlowControllerResult<T> SkipCurrentWithNestedNodes() =>
    new PostOrderTraverseFlowControllerResult<T>(PostOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes);

  public PostOrderTraverseFlowControllerResult<T> VisitNestedNodes() =>
    new PostOrderTraverseFlowControllerResult<T>(PostOrderTraverseControlFlowStatement.VisitNestedNodes);

  public PostOrderTraverseFlowControllerResult<T> AlreadyExistedDataForCurrentNode(T data)
  {
    Guard.ThrowIf.Argument.IsNull(data, nameof(data));
    return new PostOrderTraverseFlowControllerResult<T>(data);
  }
}

/// <summary>
/// Offers three outcomes and, unlike the single-type builder, no plain VisitNestedNodes. Descending
/// is done through SetAdditionalDataToCurrentAndVisitNestedNodes.
/// </summary>
public struct PostOrderTraverseFlowControllerResultBuilder<TAdditionalData, TData>
{
  public PostOrderTraverseFlowControllerResult<TAdditionalData, TData> SkipCurrentWithNestedNodes() =>
    new PostOrderTraverseFlowControllerResult<TAdditionalData, TData>(PostOrderTraverseWithAdditionalDataControlFlowStatement.SkipCurrentWithNestedNodes);

  public PostOrderTraverseFlowControllerResult<TAdditionalData, TData> AlreadyExistedDataForCurrentNode(TData data)
  {
    Guard.ThrowIf.Argument.IsNull(data, nameof(data));
    return new PostOrderTraverseFlowControllerResult<TAdditionalData, TData>(data);
  }

  public PostOrderTraverseFlowControllerResult<TAdditionalData, TData> SetAdditionalDataToCurrentAndVisitNestedNodes(TAdditionalData additionalData)
  {
    Guard.ThrowIf.Argument.IsNull(additionalData, nameof(additionalData));
    return new PostOrderTraverseFlowControllerResult<TAdditionalData, TData>(additionalData);
  }
}
