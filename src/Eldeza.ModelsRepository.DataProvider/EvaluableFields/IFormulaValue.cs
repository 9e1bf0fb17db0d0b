namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;

/// <summary>
/// Value computed by an expression over directly given instance fields.
/// </summary>
public interface IFormulaValue : IEvaluableValue, IEvaluableValueWithExpression
{
}
