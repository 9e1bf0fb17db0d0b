using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CommonValueObjects.Editors;

/// <summary>
/// Shows a property filter expression of the given kind as its text.
/// </summary>
public interface IPropertyFilterExpressionConverter<TFilterExpression> : IPropertyFilterExpressionConverter
    where TFilterExpression : IFilterExpression
{
}
