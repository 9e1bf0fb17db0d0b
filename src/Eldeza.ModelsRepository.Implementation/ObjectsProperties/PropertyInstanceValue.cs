/*
 * Holds the result of an evaluation: its state, its dependencies and a non-null value of type T.
 * The value is also exposed as object through the non-generic interface.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

sealed class PropertyInstanceValue<T> : IPropertyInstanceValue<T>
{
    public PropertyInstanceValue(
        PropertyEvaluationState evaluationState,
        EvaluationDependencies evaluationDependencies,
        T value)
    {
        // A null value is rejected, so Value is non-null after construction.
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        EvaluationState = evaluationState;
        Value = value;
        EvaluationDependencies = evaluationDependencies;
    }

    public PropertyEvaluationState EvaluationState { get; }

    /// <summary>
    /// The ! only silences the nullable warning; the constructor guard already excludes null.
    /// </summary>
    object IPropertyInstanceValue.Value => Value!;

    public T Value { get; }

    public EvaluationDependencies EvaluationDependencies { get; }
}
