using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;

namespace Eldeza.ModelsRepository.ObjectsProperties;

/// <summary>
/// Read side of an evaluated property value, kept together with its evaluation state and the
/// dependencies the value was computed from.
/// </summary>
public interface IPropertyInstanceValue
{
    PropertyEvaluationState EvaluationState { get; }

    /// <summary>
    ///     Зависимости для значения
    /// </summary>
    EvaluationDependencies EvaluationDependencies { get; }

    /// <summary>
    ///     Значение свойства, включая контекстно-зависимое значение, переопределенное значением класса
    /// </summary>
    object? Value { get; }
}

/// <summary>
/// Typed view of the same evaluated value; the covariant T lets an evaluation of a derived type be
/// used where a base type is expected.
/// </summary>
public interface IPropertyInstanceValue<out T> : IPropertyInstanceValue
{
    /// <summary>
    ///     Значение свойства, включая контекстно-зависимое значение, переопределенное значением класса
    /// </summary>
    new T? Value { get; }
}
