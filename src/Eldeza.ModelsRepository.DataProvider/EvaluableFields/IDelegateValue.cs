
namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;

/// <summary>
/// A value taken from another instance field, given by ValueSource.
/// </summary>
public interface IDelegateValue: IEvaluableValueWithExpression
{
    /// <summary>
    /// Поле, определяющие источник значения
    /// </summary>
    InstanceFieldId ValueSource { get; }
}
