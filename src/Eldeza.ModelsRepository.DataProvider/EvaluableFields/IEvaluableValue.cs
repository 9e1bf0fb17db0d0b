/*
 * The base contract for evaluable values; it exposes only the value's type.
 */
namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;

public interface IEvaluableValue
{
    Type ValueType { get; }
}
