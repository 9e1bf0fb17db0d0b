namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
/// An expression piece that adds itself to the expression built by <typeparamref name="TExpressionBuilder"/>.
/// </summary>
public interface IExpressionSubstring<in TExpressionBuilder> : IExpressionSubstring
    where TExpressionBuilder : IExpressionBuilder
{
    void AddReferenceAndPlaceholder(TExpressionBuilder referenceBuilder);
}
