using Eldeza.Clipboard;

namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
/// The edited expression's conditions by id, with which pasted condition tokens get their names.
/// </summary>
public interface IPropertyFilterExpressionStateProvider : ISerializationContext
{
    IReadOnlyDictionary<ExpressionConditionId, string> ConditionsNames { get; }
}
