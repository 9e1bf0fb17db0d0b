namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;

/// <summary>
/// Evaluable value whose result is of type <typeparamref name="T"/>.
/// </summary>
public interface IEvaluableValue<T> : IEvaluableValue
{
}
