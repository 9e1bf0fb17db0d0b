/*
 * Describes what a reference traversal should do at the current node. It can attach additional
 * data and descend into nested nodes, skip the node with its nested nodes, or stop the whole
 * traversal. The result constructors are internal, so code outside this assembly builds results
 * through the static builder.
 */
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Objects;

#nullable enable

namespace Eldeza.ModelsRepository.Cloning.ReferenceTraverser;

public sealed class TraverseFlowControllerResult<TAdditionalData>
{
    #region Constructors and destructors

    internal TraverseFlowControllerResult(TraverseWithAdditionalDataControlFlowStatement statement)
    {
        Statement = statement;
    }

    /// <summary>
    /// Supplying data always selects SetAdditionalDataToCurrentAndVisitNestedNodes, so a result can
    /// never carry data together with a skip or break statement.
    /// </summary>
    internal TraverseFlowControllerResult(TAdditionalData data)
        : this(TraverseWithAdditionalDataControlFlowStatement.SetAdditionalDataToCurrentAndVisitNestedNodes)
    {
        AdditionalData = data;
    }

    #endregion

    #region Properties

    public TraverseWithAdditionalDataControlFlowStatement Statement { get; }
    /// <summary>
    /// Results built for skip or break leave this at its default value, so read it only when
    /// Statement asks to set additional data.
    /// </summary>
    public TAdditionalData? AdditionalData { get; }

    #endregion
}

public static class TraverseFlowControllerResultBuilder<TAdditionalData>
{
    #region Methods

    public static TraverseFlowControllerResult<TAdditionalData>
        SetAdditionalDataToCurrentAndVisitNestedNodes(TAdditionalData data)
    {
        return new TraverseFlowControllerResult<TAdditionalData>(data);
    }

    public static TraverseFlowControllerResult<TAdditionalData> SkipCurrentWithNestedNodes()
    {
        return new TraverseFlowControllerResult<TAdditionalData>(TraverseWithAdditionalDataControlFlowStatement
                                                                    .SkipCurrentWithNestedNodes);
    }

    public static TraverseFlowControllerResult<TAdditionalData> BreakTraverse()
    {
        return new TraverseFlowControllerResult<TAdditionalData>(TraverseWithAdditionalDataControlFlowStatement.BreakTraverse);
    }

    #endregion
}
