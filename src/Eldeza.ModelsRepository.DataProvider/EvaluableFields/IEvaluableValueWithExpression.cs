
/*
 * Adds an expression string to values that list their field dependencies.
 */
namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;

public interface IEvaluableValueWithExpression: IValueWithDependencies
{
    string Expression { get; }
}
