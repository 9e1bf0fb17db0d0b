using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEditor.Visualization;

/// <summary>
/// The text a filter condition is shown by.
/// </summary>
public interface IPropertyFilterConditionToStringConverter
{
    bool TryConvert(IFilterExpressionCondition condition, out string converted);
}
