/*
 * An evaluable value that carries a fixed object, which may be null.
 */
namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;

public interface IConstantValue: IEvaluableValue
{
    object? Value { get; }
}
